/*
 * Turns this object every frame to face target_arrow, set by GameManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class LookAtArrowShow : MonoBehaviour {

	public static LookAtArrowShow instance;
	public Transform target_arrow;
	void Start () {
		instance = this;
	}

	void Update () {
		transform.LookAt (target_arrow);
	}
}
