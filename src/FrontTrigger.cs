/*
 * Halts the parent car while a Player- or newcar-tagged collider stays in this trigger, pausing
 * its hoMove and disabling its wheel rotation, then restores both after a delay once it leaves: 3
 * seconds for Player, 5 for newcar.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour {

	Transform OtherCar;

	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 /// <summary>
	 /// Called each physics step during the overlap, so the pause and wheel disabling are reapplied
	 /// every step.
	 /// </summary>
	 public void OnTriggerStay(Collider other)
     {
     	if (other.gameObject.tag == "Player"){
     		OtherCar = gameObject.transform.parent;
     		OtherCar.GetComponent<hoMove>().Pause();

     		CarWheelsRotation[] wheels = OtherCar.GetComponentsInChildren<CarWheelsRotation>();
             foreach (CarWheelsRotation wheel in wheels)
             {
                 wheel.enabled = false;
             }
     	}else if (other.gameObject.tag == "newcar"){
     		OtherCar = gameObject.transform.parent;
     		OtherCar.GetComponent<hoMove>().Pause();

     		CarWheelsRotation[] wheels = OtherCar.GetComponentsInChildren<CarWheelsRotation>();
             foreach (CarWheelsRotation wheel in wheels)
             {
                 wheel.enabled = false;
             }

     	}
     	
     }

     public void OnTriggerExit(Collider other)
     {
     	if (other.gameObject.tag == "Player"){
     		OtherCar = gameObject.transform.parent;
     		// Invoke finds the method by name, so renaming ActiveOtherCar silently breaks this
     		// delayed call.
     		Invoke("ActiveOtherCar", 3f);

     	}else if (other.gameObject.tag == "newcar"){
     		OtherCar = gameObject.transform.parent;
     		Invoke("ActiveOtherCar", 5f);

     	}
     }

     /// <summary>
     /// Undoes the stay handler's pause, using OtherCar as set by the exit that scheduled it.
     /// </summary>
     public void ActiveOtherCar(){
     	OtherCar.GetComponent<hoMove>().Resume();

     	CarWheelsRotation[] wheels = OtherCar.GetComponentsInChildren<CarWheelsRotation>();
             foreach (CarWheelsRotation wheel in wheels)
             {
                 wheel.enabled = true;
             }
     }
}
