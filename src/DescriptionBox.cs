/*
 * On the player's first entry, switches the player's DialogueScript to block myTextBloc and
 * restarts its timer; later entries are ignored.
 */
using UnityEngine;

[System.Serializable()]
public class DescriptionBox : MonoBehaviour
{
	public int myTextBloc;
	public int mySwitch;
	
	public DescriptionBox ()
	{
		mySwitch = 0;
	}
	
	public void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Player" && mySwitch == 0)
		{
			DialogueScript myDialog = (DialogueScript)other.gameObject.GetComponent(typeof(DialogueScript));
			myDialog.myDialogueBloc = myTextBloc;
			// Zeroing the timer delays the first line of the new block by five seconds.
			myDialog.myTimer = 0;
			mySwitch = 1;
		}
	}
}
