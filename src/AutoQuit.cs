/*
 * When the player enters the trigger, sets the player's RestOfGui text to myNewText and quits the
 * application about three seconds later.
 */
using UnityEngine;

[System.Serializable()]
public class AutoQuit : MonoBehaviour
{
	public float myTimer;
	public string myNewText;
	public int mySwitch;
	
	public AutoQuit ()
	{
		myTimer = 0;
		mySwitch = 0;
	}
	
	public void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Player")
		{
			// Expects the Player-tagged collider to carry RestOfGui; mySwitch starts the quit
			// timer in Update.
			RestOfGui myWords = (RestOfGui)other.GetComponent(typeof(RestOfGui));
			myWords.myText = myNewText;
			mySwitch = 1;
		}
	}
	
	public void Update ()
	{
		if (mySwitch == 1)
		{
			myTimer = myTimer + Time.deltaTime;
			if (myTimer >= 3)
				Application.Quit();
		}
	}
}
