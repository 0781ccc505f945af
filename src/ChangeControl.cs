/*
 * Switches between two control schemes, tilt and analog, kept in PlayerPrefs under "Controller"
 * and applied in Awake. The ChangeCtrls button flips the saved value and reloads the scene so that
 * Awake applies it.
 */
using UnityEngine;

public class ChangeControl : MonoBehaviour {
    public string selectedCtrl;
    /// <summary>
    /// Index 0 is the tilt object and index 1 the analog one; at least two are needed.
    /// </summary>
    public GameObject[] Ctrls;
    
    void Awake(){
        selectedCtrl = PlayerPrefs.GetString("Controller", "isTilt");
        SetSelectedControl ();
    }

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        if (CrossPlatformInput.GetButtonDown("ChangeCtrls")) {
            // A stored value other than these two names is saved back unchanged, and both objects
            // stay as the scene placed them.
            switch (selectedCtrl) {
            case "isTilt":
                selectedCtrl = "isAnalog";
                break;
            case "isAnalog":
                selectedCtrl = "isTilt";
                break;
            }
            PlayerPrefs.SetString("Controller", selectedCtrl);
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    void SetSelectedControl () {
        switch (selectedCtrl) {
        case "isTilt":
            Ctrls [0].SetActive(true);
            Ctrls [1].SetActive(false);
            break;
        case "isAnalog":
            Ctrls [0].SetActive(false);
            Ctrls [1].SetActive(true);
            break;
        }
    }
}
