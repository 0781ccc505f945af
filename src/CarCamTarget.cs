/*
 * Each frame, reads steering and throttle input, then places this object just above and behind the
 * car and copies the car's rotation.
 */
using UnityEngine;
public class CarCamTarget : MonoBehaviour {

	public GameObject car;
	float h;
	float v;
	public float speed = 5;
	public bool Collide; 

	int collisionint;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Steering mode 2 reads horizontal input from the "Horizontal1" axis; every other mode
		// uses "Horizontal".
		if(Shared.Instance.Steeringmode == 2){
			h = CrossPlatformInput.GetAxisRaw ("Horizontal1");
			v = CrossPlatformInput.GetAxis ("Vertical");	
		}else{
			h = CrossPlatformInput.GetAxisRaw ("Horizontal");
			v = CrossPlatformInput.GetAxis ("Vertical");
		}

		// The offset is along world z, not the car's heading.
		transform.position = new Vector3(car.transform.position.x,car.transform.position.y+0.6f,car.transform.position.z-3);
		transform.rotation = car.transform.rotation;
	}
}
