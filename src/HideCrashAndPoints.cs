/*
 * Each call hides at most one popup, hideCrashOrPoints first; if both are active, the reward popup
 * needs a second call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideCrashAndPoints : MonoBehaviour {

	public static HideCrashAndPoints instance;
	public GameObject hideCrashOrPoints,hideRewardPoints;
	void Start () {

		instance = this;

	}


	public void hidePointsAll()
	{
		if (hideCrashOrPoints.activeSelf) {
			hideCrashOrPoints.SetActive (false);
		} else if (hideRewardPoints.activeSelf) {
			hideRewardPoints.SetActive (false);
		}
	}
}
