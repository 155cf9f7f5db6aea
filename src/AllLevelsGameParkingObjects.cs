using UnityEngine;

/// <summary>
/// Holds per-level object arrays assigned in the Inspector. Nothing in this class reads or changes
/// them.
/// </summary>
public class AllLevelsGameParkingObjects : MonoBehaviour
{
    public GameObject[] level1;
    public GameObject[] level2;
    public GameObject[] level3;
    public GameObject[] level4;
    public GameObject[] level5;
    public GameObject[] level6;
    public GameObject[] level7;
    public GameObject[] level8;
    public GameObject[] level9;
    public GameObject[] level10;
    public GameObject[] level11;
    public GameObject[] level12;
    public GameObject[] level13;
    public GameObject[] level14;
    public GameObject[] level15;
   

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
