/*
 * Turns toward the Player-tagged object each frame, then zeroes the quaternion's x and z
 * components, leaving a turn about the vertical axis.
 */
using UnityEngine;

[System.Serializable()]
public class FaceCamera : MonoBehaviour
{
	public void Update ()
	{
		
		GameObject player  = GameObject.FindWithTag("Player");
		
		transform.LookAt (player.transform);
		Quaternion rotation = transform.rotation;
		
		rotation.x = 0;
		
		transform.rotation = rotation;
		rotation = transform.rotation;
		
		rotation.z = 0;
		
		transform.rotation = rotation;
		
	}
}
