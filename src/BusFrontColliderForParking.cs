using UnityEngine;

/// <summary>
/// Start is empty, so this component runs no logic of its own.
/// </summary>
public class BusFrontColliderForParking : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
    }
}
