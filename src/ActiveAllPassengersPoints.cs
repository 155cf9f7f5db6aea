/*
 * Turns on groups of passenger point objects when gameplay code raises one of the request flags on
 * PlayerControlScript. Each frame Update checks those flags in an else-if chain. For the first
 * flag found true, it activates every object in the matching inspector array and then resets that
 * flag to false, so each request acts once. Because it is an else-if chain, at most one group is
 * handled per frame, and flags raised together are served on later frames in chain order.
 */
using UnityEngine;

public class ActiveAllPassengersPoints : MonoBehaviour
{
    /// <summary>
    /// Each array holds the scene objects for one passenger point group, filled in the inspector
    /// and only read here; the level number in the name matches the flag that switches it on, with
    /// the level 10 pairing noted at its branch.
    /// </summary>
    public GameObject[] level1PassPoints;
    public GameObject[] level3PassPoints;
    public GameObject[] level4PassPoints;
    public GameObject[] level5PassPoints;
    public GameObject[] level5PassPoints2;
    public GameObject[] level6PassPoints1;
    public GameObject[] level6PassPoints2;
    public GameObject[] level6PassPoints3;
    public GameObject[] level9PassPoints1;
    public GameObject[] level9PassPoints2;
    public GameObject[] level10PassPoints1;
    public GameObject[] level10PassPoints2;
    public GameObject[] level11PassPoints1;
    public GameObject[] level11PassPoints2;
    public GameObject[] level11PassPoints3;
    public GameObject[] level12PassPoints1;
    public GameObject[] level12PassPoints2;
    public GameObject[] level12PassPoints3;
    public GameObject[] level12PassPoints4;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       // The flags are read and written through the type name, so they are static and shared
       // across the scene; the order of the branches decides which request wins when more than one
       // is true.
       if(PlayerControlScript.activeAllPointsPassengers)
        {        
           // An empty array skips the loop but the flag is still cleared below. An unassigned
           // element throws before the clear, so the flag stays true and this branch runs again
           // next frame.
           for(int i=0;i<level1PassPoints.Length;i++){
            level1PassPoints[i].SetActive(true);

           }
            // Clearing only after the loop makes the request one-shot. Without it the same objects
            // would be re-activated every frame and no later branch in the chain would ever be
            // reached.
            PlayerControlScript.activeAllPointsPassengers=false;
         }
        else if(PlayerControlScript.atL3activeAllPointsPassengers)
        {        
           for(int i=0;i<level3PassPoints.Length;i++){
            level3PassPoints[i].SetActive(true);

           }
            PlayerControlScript.atL3activeAllPointsPassengers=false;
         }
        else if(PlayerControlScript.atL4activeAllPointsPassengers)
        {        
           for(int i=0;i<level4PassPoints.Length;i++){
            level4PassPoints[i].SetActive(true);

           }
            PlayerControlScript.atL4activeAllPointsPassengers=false;
         }
        else if(PlayerControlScript.atL5activeAllPointsPassengers)
        {        
           for(int i=0;i<level5PassPoints.Length;i++){
            level5PassPoints[i].SetActive(true);

           }
            PlayerControlScript.atL5activeAllPointsPassengers=false;
         }
        else if(PlayerControlScript.atL5activeAllPointsPassengers1)
        {        
           // The atL5 flag ending in 1 drives the second level 5 array, level5PassPoints2.
           for(int i=0;i<level5PassPoints2.Length;i++){
            level5PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL5activeAllPointsPassengers1=false;
         }
         else if(PlayerControlScript.atL6activeAllPointsPassengers1)
        {        
           // Levels 6, 11 and 12 split their points into several arrays, each with its own flag,
           // so parts of one level can be switched on at separate times.
           for(int i=0;i<level6PassPoints1.Length;i++){
            level6PassPoints1[i].SetActive(true);

           }
            PlayerControlScript.atL6activeAllPointsPassengers1=false;
         }
        else if(PlayerControlScript.atL6activeAllPointsPassengers2)
        {        
           for(int i=0;i<level6PassPoints2.Length;i++){
            level6PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL6activeAllPointsPassengers2=false;
         }
        else if(PlayerControlScript.atL6activeAllPointsPassengers3)
        {        
           for(int i=0;i<level6PassPoints3.Length;i++){
            level6PassPoints3[i].SetActive(true);

           }
            PlayerControlScript.atL6activeAllPointsPassengers3=false;
         }
         else if(PlayerControlScript.atL9activeAllPointsPassengers1)
        {        
           for(int i=0;i<level9PassPoints1.Length;i++){
            level9PassPoints1[i].SetActive(true);

           }
            PlayerControlScript.atL9activeAllPointsPassengers1=false;
         }
         else if(PlayerControlScript.atL9activeAllPointsPassengers2)
        {        
           for(int i=0;i<level9PassPoints2.Length;i++){
            level9PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL9activeAllPointsPassengers2=false;
         }
         else if(PlayerControlScript.atL10activeAllPointsPassengers2)
        {        
           // Here the flag suffixed 2 fills level10PassPoints1, and the next branch's flag
           // suffixed 3 fills level10PassPoints2; no level 10 flag suffixed 1 is read.
           for(int i=0;i<level10PassPoints1.Length;i++){
            level10PassPoints1[i].SetActive(true);

           }
            PlayerControlScript.atL10activeAllPointsPassengers2=false;
         }
         else if(PlayerControlScript.atL10activeAllPointsPassengers3)
        {        
           for(int i=0;i<level10PassPoints2.Length;i++){
            level10PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL10activeAllPointsPassengers3=false;
         }
         else if(PlayerControlScript.atL11activeAllPointsPassengers1)
        {        
           for(int i=0;i<level11PassPoints1.Length;i++){
            level11PassPoints1[i].SetActive(true);

           }
            PlayerControlScript.atL11activeAllPointsPassengers1=false;
         }
         else if(PlayerControlScript.atL11activeAllPointsPassengers2)
        {        
           for(int i=0;i<level11PassPoints2.Length;i++){
            level11PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL11activeAllPointsPassengers2=false;
         }
         else if(PlayerControlScript.atL11activeAllPointsPassengers3)
        {        
           for(int i=0;i<level11PassPoints3.Length;i++){
            level11PassPoints3[i].SetActive(true);

           }
            PlayerControlScript.atL11activeAllPointsPassengers3=false;
         }
         else if(PlayerControlScript.atL12activeAllPointsPassengers1)
        {        
           for(int i=0;i<level12PassPoints1.Length;i++){
            level12PassPoints1[i].SetActive(true);

           }
            PlayerControlScript.atL12activeAllPointsPassengers1=false;
         }
         else if(PlayerControlScript.atL12activeAllPointsPassengers2)
        {        
           for(int i=0;i<level12PassPoints2.Length;i++){
            level12PassPoints2[i].SetActive(true);

           }
            PlayerControlScript.atL12activeAllPointsPassengers2=false;
         }
          else if(PlayerControlScript.atL12activeAllPointsPassengers3)
        {        
           for(int i=0;i<level12PassPoints3.Length;i++){
            level12PassPoints3[i].SetActive(true);

           }
            PlayerControlScript.atL12activeAllPointsPassengers3=false;
         }
          else if(PlayerControlScript.atL12activeAllPointsPassengers4)
        {        
           // This is the last branch; when no flag is set, Update changes nothing this frame.
           for(int i=0;i<level12PassPoints4.Length;i++){
            level12PassPoints4[i].SetActive(true);

           }
            PlayerControlScript.atL12activeAllPointsPassengers4=false;
         }

    }
}
