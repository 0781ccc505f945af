/*
 * Shows one of three environment objects, chosen by Shared.Instance.env rather than PlayerPrefs.
 * The ChangeEnv button steps the value "01" to "02" to "03" and back to "01", writes it back and
 * reloads the active scene, whose Awake then shows the new environment.
 */
using UnityEngine;

public class ChangeEnv : MonoBehaviour {
    public string selectedEnv;
    /// <summary>
    /// Needs at least three objects, index 0 for "01" through index 2 for "03".
    /// </summary>
    public GameObject[] Envs;
    
    void Awake(){
        // The choice is read from Shared.Instance.env, which the menu's level buttons and the
        // toggle below set.
        selectedEnv = Shared.Instance.env;
        SetSelectedEnv();
    }

    // Update is called once per frame
    void Update () {
        if (CrossPlatformInput.GetButtonDown("ChangeEnv")) {
            switch (selectedEnv) {
            case "01":
                    selectedEnv = "02";
                    break;
            case "02":
                    selectedEnv = "03";
                    break;
            case "03":
                    selectedEnv = "01";
                    break;
            }
            Shared.Instance.env = selectedEnv;
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    void SetSelectedEnv() {
        // A value other than "01" to "03" matches no case and leaves all environments as placed in
        // the scene; the button also keeps such a value unchanged.
        switch (selectedEnv) {
        case "01":{
                Envs[0].SetActive(true);
                Envs[1].SetActive(false);
                Envs[2].SetActive(false);
                break;
            }
        case "02":{
                Envs[0].SetActive(false);
                Envs[1].SetActive(true);
                Envs[2].SetActive(false);
                break;
            }
        case "03":{
                Envs[0].SetActive(false);
                Envs[1].SetActive(false);
                Envs[2].SetActive(true);
                break;
            }
        }
    }
}
