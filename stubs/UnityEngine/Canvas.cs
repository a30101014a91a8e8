// Stand-in for UnityEngine.Canvas: a UI root that can be enabled and disabled.
namespace UnityEngine;

public class Canvas : Behaviour { }
