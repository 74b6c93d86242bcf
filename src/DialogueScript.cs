/*
 * Drives the player's subtitle text: Start fills three string tables, and every five seconds
 * Update writes one line into the Textbox on the same object. In block 0 it shows a random entry
 * from myStringArray2. In block 1, which DescriptionBox triggers set, it steps once through
 * myStringArray3 entries 1 to 8 and quits the application two seconds after the last one.
 * DescriptionBox shares myTimer and zeroes it when it switches blocks. Update reads only
 * myStringArray2 and myStringArray3.
 */
using UnityEngine;

[System.Serializable()]
public class DialogueScript : MonoBehaviour
{
	/// <summary>
	/// 0 shows random commands and 1 plays the native sequence; any other value leaves the text
	/// unchanged.
	/// </summary>
	public int myDialogueBloc;
	public int myDialogCount;
	/// <summary>
	/// Seconds since the last line was shown, scaled by myTimerSwitch.
	/// </summary>
	public float myTimer;
	public Textbox myTextbox;
	/// <summary>
	/// Multiplies the time step: 0 freezes myTimer and both line changes, 1 lets it run.
	/// </summary>
	public int myTimerSwitch;
	public string[] myStringArray;
	public string[] myStringArray2;
	public string[] myStringArray3;
	/// <summary>
	/// Index last picked for block 0.
	/// </summary>
	public int myRand1;
	public int myRand2;
	public int myRand3;
	public int myRand4;
	public int myRand5;
	public int myRand6;
	/// <summary>
	/// Index of the last myStringArray3 entry shown; it stops at 8, the last slot filled.
	/// </summary>
	public int myNativeCounter;
	
	public DialogueScript ()
	{
		myDialogueBloc = 0;
		myDialogCount = 0;
		myTimer = 0;
		myTimerSwitch = 1;
		myStringArray = new string[61];
		myStringArray2 = new string[21];
		myStringArray3 = new string[9];
		myRand1 = 0;
		myRand2 = 0;
		myRand3 = 0;
		myRand4 = 0;
		myRand5 = 0;
		myRand6 = 0;
		myNativeCounter = 0;
	}
	
	public void  Start (){
        myStringArray[0] = "khhkkkk";
        myStringArray[1] = "yes, that's,";
        myStringArray[2] = "khhkkhkkkkhh";
        myStringArray[3] = "Victor";
        myStringArray[4] = "Tango";
        myStringArray[5] = "khk khk";
        myStringArray[6] = "Ha, ha, ha!";
        myStringArray[7] = "what's";
        myStringArray[8] = "Calling Jungle Max! Calling Jungle Max!";
        myStringArray[9] = "hssssss";
        myStringArray[10] = "magnetic disturbance";
        myStringArray[11] = "report";
        myStringArray[12] = "kind of a reddish green";
        myStringArray[13] = "what?!";
        myStringArray[14] = "kssshh";
        myStringArray[15] = ".............bzzbppp..............";
        myStringArray[16] = "ome interference";
        myStringArray[17] = "I cannot";
        myStringArray[18] = "yes, that's khkk";
        myStringArray[19] = "apologies";
        myStringArray[20] = "Go East";
        myStringArray[21] = "Go West";
        myStringArray[23] = "Go South";
        myStringArray[24] = "some structure";
        myStringArray[25] = "Copy.";
        myStringArray[26] = "repeat";
        myStringArray[27] = "uh";
        myStringArray[28] = "it's, well,";
        myStringArray[29] = "onwards";
        myStringArray[30] = "examine";
        myStringArray[31] = "Max?!";
        myStringArray[32] = "forwards";
        myStringArray[33] = "no don't";
        myStringArray[34] = "be cautious!";
        myStringArray[35] = "kzzkkk kkkkk";
        myStringArray[36] = "the rays! the rays!";
        myStringArray[37] = "[censored]";
        myStringArray[38] = "[censored]";
        myStringArray[39] = "[censored]";
        myStringArray[40] = "seemed to lose all density";
        myStringArray[41] = "TV-MA-V";
        myStringArray[42] = "khk-beeeeeeeeeeep!";
        myStringArray[43] = "all seems well";
        myStringArray[44] = "boop...boop...boop...";
        myStringArray[45] = "natives";
        myStringArray[46] = "ha ha ha! Hello, hello!";
        myStringArray[47] = "[unintelligible]";
        myStringArray[48] = "Roger";
        myStringArray[49] = "just remember to";
        myStringArray[50] = "mission parameters";
        myStringArray[51] = "i can't";
        myStringArray[52] = "khhk what's that?";
        myStringArray[53] = "very mysterious";
        myStringArray[54] = "weightless, queasy";
        myStringArray[55] = "I don't know";
        myStringArray[56] = "khhkkr tough job";
        myStringArray[57] = "can you";
        myStringArray[58] = "ha, ha, ha! Max, you";
        myStringArray[59] = "seemed to spend it ALL";
        myStringArray[60] = "kind of trivial";
        myStringArray2[0] = "north";
        myStringArray2[1] = "south";
        myStringArray2[2] = "east";
        myStringArray2[3] = "west";
        myStringArray2[4] = "examine";
        myStringArray2[5] = "copy";
        myStringArray2[6] = "take core sample";
        myStringArray2[7] = "look";
        myStringArray2[8] = "north-east";
        myStringArray2[9] = "onwards";
        myStringArray2[10] = "use flower";
        myStringArray2[11] = "turn";
        myStringArray2[12] = "lie still";
        myStringArray2[13] = "stop";
        myStringArray2[14] = "caution";
        myStringArray2[15] = "talk to";
        myStringArray2[16] = "not found";
        myStringArray2[17] = "cause to happen";
        myStringArray2[18] = "look at west";
        myStringArray2[19] = "use";
        myStringArray2[20] = "push on";
		myStringArray[0] = "";
		// Slot 0 of myStringArray3 is left empty because Update increments the counter before
		// indexing, so the first line shown is slot 1.
		myStringArray3[1] = "look around";
		myStringArray3[2] = "look at diamond creatures";
		myStringArray3[3] = "look creatures";
		myStringArray3[4] = "talk to natives";
		myStringArray3[5] = "ask natives for gems";
		myStringArray3[6] = "lget gems from diamond thing";
		myStringArray3[7] = "make gesture of gems to natives";
		myStringArray3[8] = "quit max";
	}
	
	public void Update ()
	{
		myTimer = myTimer + Time.deltaTime * myTimerSwitch;
		// Looked up every frame; the same object must carry a Textbox.
		Textbox textboxObject = (Textbox)this.gameObject.GetComponent(typeof(Textbox));
		if (myTimer >= 5)
		{
			if (myDialogueBloc == 0)
			{
				// The integer overload of Random.Range excludes its maximum, so this picks 0 to
				// 20, which covers all 21 entries.
				myRand1 = Random.Range (0,21);
				textboxObject.myText = myStringArray2[myRand1];
				myTimer = 0;
			}
			
			// The counter is raised before indexing, so counter 0 shows slot 1 and counter 7 shows
			// slot 8; once it reaches 8, this branch no longer runs.
			if (myDialogueBloc == 1 && myNativeCounter < 8)
			{
				myNativeCounter = myNativeCounter + 1;
				textboxObject.myText = myStringArray3[myNativeCounter];
				myTimer = 0;
			}
		}
		// The timer was zeroed when slot 8 appeared, so this quits two seconds later. If
		// myTimerSwitch is 0, it never fires.
		if (myTimer >= 2 && myNativeCounter >= 8 && myDialogueBloc == 1)
			Application.Quit();
	}
}
