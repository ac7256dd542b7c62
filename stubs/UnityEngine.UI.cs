// Stand-in for Unity's UI text: the text alone.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
