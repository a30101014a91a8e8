// Stand-in for UnityEngine.SkinnedMeshRenderer: only the sorting settings of Renderer.
namespace UnityEngine;

public class SkinnedMeshRenderer : Renderer { }
