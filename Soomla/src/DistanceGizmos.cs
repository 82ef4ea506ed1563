/*
 * Draws editor gizmos: a line along the forward axis for distance units, a wire sphere of that
 * radius, and unit spheres at both ends.
 */
using UnityEngine;

public class DistanceGizmos : MonoBehaviour
{
#pragma warning disable 0168    // variable declared but not used.

	public float distance = 5f;

	void Start ()
    {
		
	}

    private void OnDrawGizmos()
    {
        Vector3 localPosition = transform.position + transform.forward * distance;

        Gizmos.DrawLine(transform.position, localPosition);
        Gizmos.DrawWireSphere(transform.position, distance);

        Gizmos.DrawSphere(transform.position, 1);
        Gizmos.DrawSphere(localPosition, 1);
    }
}
