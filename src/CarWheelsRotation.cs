/*
 * Spins its object about local X at 250 degrees per second.
 */
using UnityEngine;

public class CarWheelsRotation : MonoBehaviour {

	float rotation_speed;
	
	void Start () {
		rotation_speed = 250f;
	}
	
	void Update () {
		transform.Rotate(Time.deltaTime * rotation_speed, 0f, 0f);	
	}
}
