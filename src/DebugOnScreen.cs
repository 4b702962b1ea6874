/*
 * Draws up to 16 lines of green debug text on each GUI pass, from a static array that any code can
 * write to by index.
 */
using UnityEngine;

public class DebugOnScreen : MonoBehaviour
{
	private GUIStyle fontStyle;
	// Use this for initialization
	private void Awake ()
	{
		fontStyle = new GUIStyle();
		fontStyle.normal.textColor = Color.green;
		fontStyle.fontSize = 28;
		
		// fill strings with empty
		for(int i = 0; i < numStrings; ++i)
		{
			displayString[i] = string.Empty;
		}
	}
	
	public static int numStrings = 16;
	public static string[] displayString = new string[numStrings];
	private void OnGUI()
	{
		int widthLabel = 300;
		int heightLabel = fontStyle.fontSize + 2;
		
		int baseY = 400;
		for (int i = 0; i < numStrings; ++i)
		{
			// With font size 28 each row is 30 pixels tall, so row i sits at y = 30 * (i + 1);
			// baseY is passed as the x position.
			GUI.Label(new Rect( baseY, i * heightLabel + heightLabel, widthLabel, heightLabel ), displayString[i], fontStyle);
		}
	}
}
