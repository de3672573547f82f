// Stand-in for the Unity engine, not the engine: the UI label that Inventory writes to.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
