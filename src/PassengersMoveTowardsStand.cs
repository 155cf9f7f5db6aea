using UnityEngine;

public class PassengersMoveTowardsStand : MonoBehaviour
{
    public float speed_Passenger;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed_Passenger * Time.deltaTime;
        // Passengers only walk after the stand-up animation state is set, so they don't slide
        // while seated.
        if (GetComponent<Animator>().GetInteger("sittostand") == 1)
        {
            if (NewLevelDesignG.moveTowardsBus || NewLevelDesignG.moveTowardsBusForPickAndDrop|| NewLevelDesignG.justPickboolforsevenPass)
            {
                // Walks toward the first bus target at speed_Passenger units per second;
                // MoveTowards never overshoots the target.
                transform.position = Vector3.MoveTowards(transform.position, NewLevelDesignG.instance.bus_Target_Position[0].position, step);

            }
        }
      
    }
}
