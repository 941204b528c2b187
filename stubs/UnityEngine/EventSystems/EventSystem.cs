// Stand-in for the Unity engine: knows which UI object is selected; the last one to wake is current.
namespace UnityEngine.EventSystems;

public class EventSystem : MonoBehaviour
{
    public static EventSystem current { get; private set; }

    public GameObject currentSelectedGameObject { get; private set; }

    public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

    void Awake() => current = this;
}
