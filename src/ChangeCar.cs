/*
 * Shows exactly one of seven car objects and points the GUI and camera targets at it, with the
 * choice kept in PlayerPrefs under "SelectedCar". Awake reads the stored value and applies it
 * through SetSelectedCar. On the ChangeCar button, Update advances the value, saves it and reloads
 * the active scene. The new car therefore appears only when the reloaded scene's Awake reads the
 * saved key again.
 */
using UnityEngine;

public class ChangeCar : MonoBehaviour {
    /// <summary>
    /// Holds a two-digit string from "01" to "07"; any value set in the inspector is overwritten in
    /// Awake.
    /// </summary>
    public string selectedCar;
    /// <summary>
    /// Must hold at least seven objects in order, index 0 for car "01" through index 6 for car
    /// "07", or SetSelectedCar fails with an index error.
    /// </summary>
    public GameObject[] Cars;
    public CarGUI gui;
    public DummyTarget DummyCameraTarget, DummyCameraTarget2;
    /// <summary>
    /// Only the target numbered like the chosen car is reassigned; the other six keep whatever car
    /// the scene gave them.
    /// </summary>
    public CarCamTarget CarCam1Target, CarCam2Target, CarCam3Target, CarCam4Target, CarCam5Target, CarCam6Target, CarCam7Target;
    
    void Awake(){
        // On a first run, with no key stored yet, this falls back to "01".
        selectedCar = PlayerPrefs.GetString("SelectedCar", "01");
        SetSelectedCar();
    }

    // Update is called once per frame
    void Update () {
        if (CrossPlatformInput.GetButtonDown("ChangeCar")) {
            // Cycles "01" to "07", back to "01"; any other value is saved unchanged.
            switch (selectedCar) {
            case "01":
                    selectedCar = "02";
                    break;
            case "02":
                    selectedCar = "03";
                    break;
            case "03":
                    selectedCar = "04";
                    break;
            case "04":
                    selectedCar = "05";
                    break;
            case "05":
                    selectedCar = "06";
                    break;
            case "06":
                    selectedCar = "07";
                    break;
            case "07":
                    selectedCar = "01";
                    break;
            }
            // Saving before the reload is what carries the choice over, since this component and
            // its fields are created afresh with the reloaded scene.
            PlayerPrefs.SetString("SelectedCar", selectedCar);
            // Reloading the current scene by name runs Awake again, which applies the saved car;
            // for example, saving "03" here shows Cars[2] after the reload.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Each case turns on one car and turns off the other six, points gui.car at that car's
    /// TransformCarController, and sets one numbered camera target plus both dummy targets to it. A
    /// value outside "01" to "07" matches no case, so every car, the GUI and all targets stay as
    /// the scene set them.
    /// </summary>
    void SetSelectedCar() {
        switch (selectedCar) {
        case "01":{
                Cars[0].SetActive(true);
                Cars[1].SetActive(false);
                Cars[2].SetActive(false);
                Cars[3].SetActive(false);
                Cars[4].SetActive(false);
                Cars[5].SetActive(false);
                Cars[6].SetActive(false);
                // GetComponent yields null when this car has no TransformCarController, which
                // leaves the GUI without a car.
                gui.car = Cars[0].GetComponent<TransformCarController>();
                CarCam1Target.car = Cars[0];
                DummyCameraTarget.car = Cars[0];
                DummyCameraTarget2.car = Cars[0];
                break;
            }
        case "02":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(true);
                Cars[2].SetActive(false);
                Cars[3].SetActive(false);
                Cars[4].SetActive(false);
                Cars[5].SetActive(false);
                Cars[6].SetActive(false);
                gui.car = Cars[1].GetComponent<TransformCarController>();
                CarCam2Target.car = Cars[1];
                DummyCameraTarget.car = Cars[1];
                DummyCameraTarget2.car = Cars[1];
                break;
            }
        case "03":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(false);
                Cars[2].SetActive(true);
                Cars[3].SetActive(false);
                Cars[4].SetActive(false);
                Cars[5].SetActive(false);
                Cars[6].SetActive(false);
                gui.car = Cars[2].GetComponent<TransformCarController>();
                CarCam3Target.car = Cars[2];
                DummyCameraTarget.car = Cars[2];
                DummyCameraTarget2.car = Cars[2];
                break;
            }
        case "04":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(false);
                Cars[2].SetActive(false);
                Cars[3].SetActive(true);
                Cars[4].SetActive(false);
                Cars[5].SetActive(false);
                Cars[6].SetActive(false);
                gui.car = Cars[3].GetComponent<TransformCarController>();
                CarCam4Target.car = Cars[3];
                DummyCameraTarget.car = Cars[3];
                DummyCameraTarget2.car = Cars[3];
                break;
            }
        case "05":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(false);
                Cars[2].SetActive(false);
                Cars[3].SetActive(false);
                Cars[4].SetActive(true);
                Cars[5].SetActive(false);
                Cars[6].SetActive(false);
                gui.car = Cars[4].GetComponent<TransformCarController>();
                CarCam5Target.car = Cars[4];
                DummyCameraTarget.car = Cars[4];
                DummyCameraTarget2.car = Cars[4];
                break;
            }
        case "06":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(false);
                Cars[2].SetActive(false);
                Cars[3].SetActive(false);
                Cars[4].SetActive(false);
                Cars[5].SetActive(true);
                Cars[6].SetActive(false);
                gui.car = Cars[5].GetComponent<TransformCarController>();
                CarCam6Target.car = Cars[5];
                DummyCameraTarget.car = Cars[5];
                DummyCameraTarget2.car = Cars[5];
                break;
            }
        case "07":{
                Cars[0].SetActive(false);
                Cars[1].SetActive(false);
                Cars[2].SetActive(false);
                Cars[3].SetActive(false);
                Cars[4].SetActive(false);
                Cars[5].SetActive(false);
                Cars[6].SetActive(true);
                gui.car = Cars[6].GetComponent<TransformCarController>();
                CarCam7Target.car = Cars[6];
                DummyCameraTarget.car = Cars[6];
                DummyCameraTarget2.car = Cars[6];
                break;
            }
        }
    }
}
