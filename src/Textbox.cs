/*
 * Draws a strip across the bottom of the screen: myTextbox stretched as background, with myText
 * wrapped and centered in black on top. Depth -4 is the lowest here, so it covers the other
 * overlays.
 */
using UnityEngine;

[System.Serializable()]
public class Textbox : MonoBehaviour
{
	public Texture2D myTextbox;
	public Font myFont;
	public GUIStyle myNewGuiStyle;
	public string myText;
	
	public void  OnGUI (){
		GUI.depth = -4;
		myNewGuiStyle = new GUIStyle(GUIStyle.none);
		myNewGuiStyle.normal.textColor = Color.black;                                           // Set the textcolor
		myNewGuiStyle.font = myFont;
		myNewGuiStyle.wordWrap = true;
		myNewGuiStyle.alignment = TextAnchor.MiddleCenter;
		// The group starts at 77.5% of the screen height and is 27.5% tall; child rectangles are
		// placed relative to its corner.
		GUI.BeginGroup(new Rect (0,3.1f * Screen.height/4, Screen.width, 1.1f * Screen.height/4));
		GUI.DrawTexture(new Rect (0,0, Screen.width, 1.1f * Screen.height/4), myTextbox, ScaleMode.StretchToFill, true);
		GUI.Label( new Rect (0,0, 19*Screen.width/20, Screen.height/4), myText, myNewGuiStyle);
		GUI.EndGroup();
	}
}
