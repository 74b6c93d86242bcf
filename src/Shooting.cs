/*
 * While the Jump button is held, fires a copy of projectile from this transform along its forward
 * axis, at most once every myWaitPeriod seconds.
 */
using UnityEngine;

[System.Serializable()]
public class Shooting : MonoBehaviour
{
	public Transform projectile;
	public float shootForce;
	public int myWait;
	public float myWaitTimer;
	public float myWaitPeriod;
	
	public Shooting()
	{
		shootForce = 20;
		myWait = 0;
		myWaitTimer = 0;
		myWaitPeriod = 0.3f;
	}

	public void  Update (){
		if (Input.GetButton ("Jump") && myWait == 0)
		{
			Transform clone = (Transform)Instantiate(projectile,transform.position,transform.rotation);
			// The projectile needs a Rigidbody; the push is applied once, in the default Force
			// mode.
			clone.rigidbody.AddForce(clone.transform.forward * shootForce);
			myWait = 1;
		}
		if (myWait == 1)
			myWaitTimer = myWaitTimer + Time.deltaTime;
		if (myWaitTimer >= myWaitPeriod)
		{
			myWait = 0;
			myWaitTimer = 0;
		}
	}
}
