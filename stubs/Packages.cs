// Stand-ins for the outside packages the scene objects carry: the car controller and its camera
// (RCC_CarControllerV3, RCC_Camera), the minimap item (bl_MiniMapItem) and the waypoint mover
// (hoMove). Written from the game's calls; not the packages' code.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	/// <summary>Top speed in km/h.</summary>
	public float maxspeed;
}

public class RCC_Camera : MonoBehaviour { }

public class bl_MiniMapItem : MonoBehaviour
{
	/// <summary>Removes the item's object from the scene.</summary>
	public void DestroyItem(bool inmediate) => Destroy(gameObject);
}

/// <summary>Moves its object along the points in a loop at speed units a second, facing ahead.</summary>
public class hoMove : MonoBehaviour
{
	public Vector3[] points;
	public float speed;
	int next;
	bool paused;

	public void Pause() => paused = true;
	public void Resume() => paused = false;

	void Update()
	{
		if (paused || points == null || points.Length == 0)
			return;
		transform.rotation = Quaternion.LookRotation(points[next] - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, points[next], speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, points[next]) < 0.01f)
			next = (next + 1) % points.Length;
	}
}
