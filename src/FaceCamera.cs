using UnityEngine;

[System.Serializable()]
public class FaceCamera : MonoBehaviour
{

	public FaceCamera()
	{

	}

	public void Update ()
	{
		
		GameObject player  = GameObject.FindWithTag("Player");
		
		transform.LookAt (player.transform);
		Quaternion tmpQuaternion = transform.rotation;
		
		// Zeroing quaternion components without renormalising only approximates removing pitch and
		// roll.
		tmpQuaternion.x = 0;
		
		transform.rotation = tmpQuaternion;
		tmpQuaternion = transform.rotation;
		
		tmpQuaternion.z = 0;
		
		transform.rotation = tmpQuaternion;
		
	}
}
