using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreenManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Starting uses release rather than press, so the same click does not carry into the next
		// scene.
		if(Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
        {
            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyUp(KeyCode.Escape))
            Application.Quit();
	}
}
