/*
 * Each frame eases the camera toward one of two targets on NewLevelDesignG.instance, chosen by
 * static flags; with no flag set the camera stays put.
 */
using UnityEngine;

public class CameraLerp : MonoBehaviour {

	public float cam_position_speed;
	public float cam_rotation_speed;

	void Start () {
	
	}
	
	void Update () {
		
		// The fraction applied per frame is speed times frame time, so speed 3 at 60 fps moves the
		// camera 5% of the remaining gap each frame.
		float speed_pos = cam_position_speed * Time.deltaTime;
		float speed_rot = cam_rotation_speed * Time.deltaTime;

		// The parking-trigger flags win if the after-flash flag is also set.
		if (NewLevelDesignG.moveTowardsBus || NewLevelDesignG.moveTowardsBusForPickAndDrop || NewLevelDesignG.justDropBool || NewLevelDesignG.justPickboolforsevenPass ) {
			transform.position = Vector3.Lerp (transform.position,NewLevelDesignG.instance.cameraLerpForParkingTrig.transform.position,speed_pos);
			transform.rotation = Quaternion.Lerp(transform.rotation,NewLevelDesignG.instance.cameraLerpForParkingTrig.transform.rotation,speed_rot);
		} else if(NewLevelDesignG.camlerpBoolafterflash){
			transform.position = Vector3.Lerp (transform.position,NewLevelDesignG.instance.camLerpAfterFlash.transform.position,speed_pos);
			transform.rotation = Quaternion.Lerp(transform.rotation,NewLevelDesignG.instance.camLerpAfterFlash.transform.rotation,speed_rot);
		}

	}
}
