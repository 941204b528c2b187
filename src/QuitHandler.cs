/*
 * Returns to build scene 0 when the quit key, Escape by default, is released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitHandler : MonoBehaviour
{
    public KeyCode quitKey = KeyCode.Escape;

    private void Update()
    {
        if (Input.GetKeyUp(quitKey))
            SceneManager.LoadScene(0);
    }
}
