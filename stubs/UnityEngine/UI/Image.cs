// Stand-in for the Unity engine: a picture on the screen, filled radially by fillAmount; nothing is drawn.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    public Sprite sprite;
    public float fillAmount = 1;
}
