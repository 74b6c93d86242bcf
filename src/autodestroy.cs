/*
 * Destroys its own object once myWait seconds, half a second by default, have passed since it
 * began updating.
 */
using UnityEngine;

[System.Serializable()]
public class autodestroy : MonoBehaviour
{
	public float myTimer;
	public float myWait;
	
	public autodestroy ()
	{
		myTimer = 0;
		myWait = 0.5f;
	}
	
	public void Update ()
	{
		myTimer = myTimer + Time.deltaTime;
		if (myTimer >= myWait)
			Destroy (gameObject);
	}
}
