/*
 * Stretches myBorder over the whole screen at GUI depth -1, so it sits behind the lower-depth
 * overlays.
 */
using UnityEngine;

[System.Serializable()]
public class BorderGui : MonoBehaviour
{
	public Texture2D myBorder;
	
	public void  OnGUI (){
		GUI.depth = -1;
		GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height), myBorder, ScaleMode.StretchToFill, true);
	}
}
