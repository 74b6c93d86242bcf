/*
 * When the player enters, replaces the player's RestOfGui text with myNewText and destroys this
 * trigger so it fires once.
 */
using UnityEngine;

[System.Serializable()]
public class TexboxChange : MonoBehaviour
{
	public string myNewText;
	
	public void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Player")
		{
			RestOfGui myWords = (RestOfGui)other.GetComponent(typeof(RestOfGui));
			myWords.myText = myNewText;
			Destroy (gameObject);
		}
	}
}
