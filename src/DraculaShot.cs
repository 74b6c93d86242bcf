/*
 * When this object touches a Dracula-tagged collider, destroys both objects.
 */
using UnityEngine;

[System.Serializable()]
public class DraculaShot : MonoBehaviour
{
	public void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Dracula")
		{
			Destroy (other.gameObject);
			Destroy (this.gameObject);
		}
	}
}
