/*
 * Moves the CharacterController each frame. Horizontal input turns it about the vertical axis at
 * turnSpeed degrees per second, and vertical input drives it forward or back.
 */
using UnityEngine;

[System.Serializable()]
public class SimpleWalk : MonoBehaviour
{
	public float speed;
	public float turnSpeed;
	public float gravity;
	public float jumpStrength; 
	public AudioClip myRoroSFX;
	private Vector3 moveDirection;
	
	public SimpleWalk (){
		speed = 25;
		turnSpeed = 40;
		gravity = 20;
		jumpStrength = 40;
		moveDirection =  Vector3.zero;
	}
	
	public void  Update (){
		CharacterController controller = (CharacterController)GetComponent (typeof(CharacterController));

		controller.transform.Rotate(0,turnSpeed *Input.GetAxis("Horizontal") *Time.deltaTime,0);

		// Speed scales gravity as well as forward input, so with the defaults the fall rate is 20
		// × 25 = 500 units per second, against a top speed of 25.
		moveDirection =  new Vector3(0,-gravity, Input.GetAxis("Vertical"));
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;

		controller.Move (moveDirection * Time.deltaTime);
	}
}
