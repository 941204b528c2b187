// Stand-in for the Unity engine: a text on the screen; the host reads it.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
}
