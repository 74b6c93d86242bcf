/*
 * When the Player-tagged object is closer than myRange, turns toward it and moves the
 * CharacterController along its facing at mySpeed units per second.
 */
using UnityEngine;

[System.Serializable()]
public class FlyTowardsPlayer : MonoBehaviour
{
	public int myRange;
	public int mySpeed;
	public float gravity;
	private Vector3 monsterDirection;

	public FlyTowardsPlayer()
	{
		myRange = 30;
		mySpeed = 5;
		gravity = 20;
		monsterDirection =  Vector3.zero;
	}

	public void Update() {
		// The same object must carry a CharacterController.
		CharacterController controller = (CharacterController)GetComponent (typeof(CharacterController));
		GameObject player  = GameObject.FindWithTag("Player");
		float dist = Vector3.Distance (transform.position, player.transform.position);
		if (dist < myRange)
		{
			transform.LookAt (player.transform);

			Quaternion rotation = transform.rotation;
	
			// Only z is cleared, so pitch is kept and the move also rises or sinks toward the
			// player.
			rotation.z = 0;
			
			transform.rotation = rotation;
			monsterDirection =  Vector3.forward;
			monsterDirection = transform.TransformDirection(monsterDirection);
			monsterDirection *= mySpeed;
			controller.Move (monsterDirection * Time.deltaTime);
		}
	}
}
