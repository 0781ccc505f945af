using UnityEngine;

public class CarSelector : MonoBehaviour {
    public GameObject[] cars;
    public string selectedCar = "01";
    void Awake() {
        for(int i=0; i<cars.Length; i++) {
            cars[i].gameObject.SetActive(false);
        }
        // Needs a child named "Car" plus selectedCar, e.g. "Car01"; otherwise Find returns null
        // and this throws.
        transform.Find("Car"+selectedCar).gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {

    }
}
