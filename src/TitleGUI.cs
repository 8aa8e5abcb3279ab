/*
 * Shows the title screen, whose single Start button, drawn each OnGUI call with a skin loaded from
 * Resources, logs and loads "MainMenu".
 */
using UnityEngine;

public class TitleGUI : MonoBehaviour
{

	public const int STANDARD_BUTTON_WIDTH = 100;
	public const int STANDARD_BUTTON_HEIGHT = 50;
	
	public GUISkin titleSkin;
	private Rect startButton;

	private void TestButtonClick()
	{
		Debug.Log("Start!");
	}

	void Start()
	{
		// The button's right edge, not its centre, sits at the horizontal middle.
		startButton.Set((Screen.width/2)-STANDARD_BUTTON_WIDTH, 560f, STANDARD_BUTTON_WIDTH, STANDARD_BUTTON_HEIGHT);
		titleSkin = Resources.Load("TitleSkin") as GUISkin;
	}

	void OnGUI()
	{
		GUI.skin = titleSkin;
		if(GUI.Button(startButton, "Start"))
		{
			TestButtonClick();
			Application.LoadLevel("MainMenu");
		}
		
	}

}
