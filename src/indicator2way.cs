using System.Collections;
using UnityEngine;

public class Indicator2Way : MonoBehaviour
{

	public TransformCarControllerAI2Way car;


	public bool isLeft;
	bool blinkMe;


	void Start (){
	
	}
	
	void Update (){

		if(car.ChangingLane == -1){
			if(isLeft == true && blinkMe == false){
				blinkMe = true;
				// blinkMe guards against starting a coroutine every frame; one still running from
				// the last lane change is stopped first.
				StopCoroutine("IndicatorBlink");
				StartCoroutine("IndicatorBlink");
			}


			
		}

		else if(car.ChangingLane == 1){
			if(isLeft == false && blinkMe == false){
				blinkMe = true;
				StopCoroutine("IndicatorBlink");
				StartCoroutine("IndicatorBlink");
			}

		}else{
			blinkMe = false;
		}


	}


	public IEnumerator IndicatorBlink(){
		bool State = true;

		// Re-checked only after each 0.4 s wait, so the light can stay in its current state for up
		// to 0.4 s after blinkMe clears.
		while(blinkMe == true){

			// Starts true, so the first frame turns the light off.
			State = !State;

			GetComponent<Renderer>().enabled = State;


			yield return new WaitForSeconds(0.4f);

		}


		GetComponent<Renderer>().enabled = false;
	}
	

}
