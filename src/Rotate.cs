using UnityEngine;

/// <summary>
/// Rotate the object around the specified axis at the given speed.
/// </summary>

public class Rotate : MonoBehaviour
{
	public Vector3 axis;
	public float rate;

	void Update ()
	{
		// Euler degrees per second about axis, scaled by rate; a zero axis or rate leaves it
		// still.
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
