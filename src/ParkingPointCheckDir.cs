using UnityEngine;

public class ParkingPointCheckDir : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one flag; any trigger hit by a "FrontCollider" tag sets it
    /// for all.
    /// </summary>
    public static bool checkFrontCollider;

    // Start is called before the first frame update
    void Start()
    {
        checkFrontCollider = false;   
  
    }

    public void OnTriggerEnter(Collider cc)
    {
        if (cc.gameObject.tag == "FrontCollider")
        {
            checkFrontCollider = true; 
               
        }
    }

}
