/*
 * Draws the portrait myDouglasPic in the lower left and myText as wrapped, centered yellow text
 * across the lower middle, at GUI depth -2. Other components change the shown text by setting
 * myText.
 */
using UnityEngine;

[System.Serializable()]
public class RestOfGui : MonoBehaviour
{
	public Texture2D myBars;
	public Texture2D myDouglasPic;
	public Font myFont;
	public GUIStyle myNewGuiStyle;
	public string myText;
	
	public void  OnGUI (){
		GUI.depth = -2;
		// Sizes are screen fractions: on an 800 by 600 screen, the picture sits at (40, 450) and
		// is 160 by 120.
		GUI.DrawTexture( new Rect(Screen.width/20,3*Screen.height /4 , Screen.width /5, Screen.height /5 ),myDouglasPic, ScaleMode.StretchToFill, true);
		// A copy of GUIStyle.none is made and changed every frame, so edits in the inspector are
		// overwritten.
		myNewGuiStyle = new GUIStyle(GUIStyle.none);                                                    
		myNewGuiStyle.normal.textColor = Color.yellow;                                           
		myNewGuiStyle.font = myFont;
		myNewGuiStyle.wordWrap = true;
		myNewGuiStyle.alignment = TextAnchor.MiddleCenter;
		// On 800 by 600, the label sits at (280, 435) and is 500 by 120.
		GUI.Label(new Rect (1.4f * Screen.width/4, 2.9f *Screen.height/4, 2.5f * Screen.width/4, Screen.height/5), myText, myNewGuiStyle);
	}
}
