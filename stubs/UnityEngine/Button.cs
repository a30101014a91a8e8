// Stand-in for UnityEngine.UI.Button: a selectable control; presses come from the example's commands.
namespace UnityEngine.UI;

public class Button : Selectable { }
