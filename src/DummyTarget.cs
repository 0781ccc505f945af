using UnityEngine;

public class DummyTarget : MonoBehaviour {
        public GameObject car;
        public float dist;

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
        // Follows the car's z, dist behind it; x is pinned to 0 and y kept.
        transform.position = (new Vector3 (0, transform.position.y, car.transform.position.z - dist));  
    }
}
