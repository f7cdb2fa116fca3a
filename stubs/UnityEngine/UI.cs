// A plain stand-in for Unity's UI types that the scripts in src/ use. It draws nothing.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Image : Behaviour
{
}
