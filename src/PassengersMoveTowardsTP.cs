/*
 * Moves a passenger each frame toward a target chosen from NewLevelDesignG's static trip flags.
 * During a drop or pick-and-drop trip it walks to the DropPos object that matches its own DropPass
 * tag. In the seven-passenger pick mode it walks to the bus's second target position.
 * PassengerIdleAtStop disables this component on arrival.
 */
using UnityEngine;

public class PassengersMoveTowardsTP : MonoBehaviour
{
    public float speed_Passenger;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The step is the distance covered this frame; for example, speed 2 at a 0.02 s frame
        // gives 0.04 units. MoveTowards never overshoots the target.
        float step = speed_Passenger * Time.deltaTime;
        if(NewLevelDesignG.moveTowardsBusForPickAndDrop ||NewLevelDesignG.justDropBool)
        {
            // The tag and target are looked up every frame. A passenger without one of the four
            // DropPass tags does not move while the drop flags are set.
            if (gameObject.tag == "DropPass1")
            {
                transform.position = Vector3.MoveTowards(transform.position, GameObject.FindGameObjectWithTag("DropPos1").transform.position, step);
            }
            else if (gameObject.tag == "DropPass2")
            {
                transform.position = Vector3.MoveTowards(transform.position, GameObject.FindGameObjectWithTag("DropPos2").transform.position, step);
            }
            else if (gameObject.tag == "DropPass3")
            {
                transform.position = Vector3.MoveTowards(transform.position, GameObject.FindGameObjectWithTag("DropPos3").transform.position, step);
            }
            else if(gameObject.tag == "DropPass4")
            {
                transform.position = Vector3.MoveTowards(transform.position, GameObject.FindGameObjectWithTag("DropPos4").transform.position, step);
            }
        }
        else if( NewLevelDesignG.justPickboolforsevenPass)
        {
            // Uses index 1, so bus_Target_Position needs at least two entries.
            transform.position = Vector3.MoveTowards(transform.position, NewLevelDesignG.instance.bus_Target_Position[1].transform.position, step);
        }

    }
}
