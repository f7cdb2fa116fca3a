// A plain stand-in for the Unity UI types that src/ uses: it draws nothing.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Image : Behaviour
{
}
