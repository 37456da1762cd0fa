/*
 * Each frame, snaps this object's height onto the active terrain surface, keeping x and z.
 */
using UnityEngine;
public class AlignWaypoint : MonoBehaviour 
{
	void Update()
	{
		if (Terrain.activeTerrain)
		{
			float y = Terrain.activeTerrain.SampleHeight(transform.position);
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}
}
