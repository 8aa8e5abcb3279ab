/*
 * Draws the main menu with Unity's immediate-mode GUI. Start computes the button rectangles once
 * from the screen size, and OnGUI redraws them on every GUI event, with four game buttons each
 * paired with a description box to their right. Exit quits the application, the first game button
 * loads the "MatchMe" scene, and the other three only log through TestButton. The import button
 * keeps the sure flag across frames as a two-step confirmation before it runs the character set
 * import.
 */
using UnityEngine;

public class MenuGUI : MonoBehaviour
{
	
	private const int menuButtonWidth = 200;
	private const int menuButtonHeight = 50;
	public GUISkin menuSkin;
	
	// Rectangle objects to store buttons for usage on event based stuff (see Android)

	private Rect buttonGame1;
	private Rect buttonGame2;
	private Rect buttonGame3;
	private Rect buttonGame4;
	private Rect buttonExit;
	private Rect buttonImport;

	private float buttonTop01;
	private float buttonTop02;
	private float buttonTop03;
	private float buttonTop04;
	private float buttonLeft;

	private bool sure = false;

	void Start()
	{
		// Rows are 100 pixels apart, starting 150 above the screen's vertical middle; on a
		// 720-pixel-high screen they fall at 210, 310, 410 and 510.
		buttonTop01 = (Screen.height/2) - menuButtonHeight - (100);
		buttonTop02 = buttonTop01 + (100);
		buttonTop03 = buttonTop02 + (100);
		buttonTop04 = buttonTop03 + (100);
		buttonLeft = (20);

		buttonGame1.Set(buttonLeft, buttonTop01, menuButtonWidth, menuButtonHeight);
		buttonGame2.Set(buttonLeft, buttonTop02, menuButtonWidth, menuButtonHeight);
		buttonGame3.Set(buttonLeft, buttonTop03, menuButtonWidth, menuButtonHeight);
		buttonGame4.Set(buttonLeft, buttonTop04, menuButtonWidth, menuButtonHeight);
		
		// Relative positions.
		float exitButtonX = Screen.width - menuButtonWidth;
		// Exit sits flush with the right edge, 75 pixels above the bottom; the import button below
		// shares its x and sits 100 pixels higher.
		float exitButtonY = Screen.height - 75;
		buttonExit.Set(exitButtonX, exitButtonY, menuButtonWidth, menuButtonHeight);

		float importButtonX = exitButtonX;
		float importButtonY = Screen.height - 175;
		buttonImport.Set(importButtonX, importButtonY, menuButtonWidth, menuButtonHeight);
	}

	void OnGUI()
	{
		// Configure styles.
		GUI.skin = menuSkin;

		GUILayout.BeginArea(new Rect(0f,0f,Screen.width, Screen.height));
		// Each box starts where the button column ends (x = 220), spans half the screen width and
		// shares its button's row.
		GUI.Box(new Rect(buttonLeft+menuButtonWidth,buttonTop01,Screen.width/2, menuButtonHeight), "Match characters with their meanings.");
		GUI.Box(new Rect(buttonLeft+menuButtonWidth,buttonTop02,Screen.width/2, menuButtonHeight), "Select the correct characters to complete the phrase.");
		GUI.Box(new Rect(buttonLeft+menuButtonWidth,buttonTop03,Screen.width/2, menuButtonHeight), "Stop the card wheel at the right moment.");
		GUI.Box(new Rect(buttonLeft+menuButtonWidth,buttonTop04,Screen.width/2, menuButtonHeight), "Connect the characters in the right order.");

		// Exit Button
		if(GUI.Button(buttonExit, "Exit"))
		{
			TestButton(0);
			Application.Quit();
		}
		
		// Game 1 Button
		if(GUI.Button(buttonGame1, "Match-Me!"))
		{
			TestButton(1);
			Application.LoadLevel("MatchMe");
		}
		
		// Game 2 Button
		if(GUI.Button(buttonGame2, "Complete the Phrase"))
		{
			TestButton(2);
		}
		
		// Game 3 Button
		if(GUI.Button(buttonGame3, "Character Roulette"))
		{
			TestButton(3);
		}
		
		// Game 4 Button
		if(GUI.Button(buttonGame4, "Shuffle!"))
		{
			TestButton(4);
		}

		// Import button. Needs 2 clicks.
		if (!sure) {
			// The first click only sets sure, so on the next OnGUI call the same rectangle shows
			// "Sure?"; clicking it then imports and clears the flag.
			if(GUI.Button(buttonImport, "Character Import"))
			{
				TestButton(5);
				sure = true;
			}
		}  
		else if (sure) {
			if(GUI.Button(buttonImport, "Sure?"))
			{
				CharacterSetManager csm = new CharacterSetManager();
				csm.ImportCharacterSet();
				sure = false;
			}
		}
		
		GUILayout.EndArea();
	}

	/// <summary>
	/// Numbers 0 to 5 each map to one log message; any other value logs a fallback message.
	/// </summary>
	private void TestButton(int buttonNumber){
		if( buttonNumber == 0 ) {
			Debug.Log("Exit button was pressed.");
		}
		else if ( buttonNumber == 1 ) {
			Debug.Log("Button for game 1 was pressed.");
		}
		else if ( buttonNumber == 2 ) {
			Debug.Log("Button for game 2 was pressed.");
		}
		else if ( buttonNumber == 3 ) {
			Debug.Log("Button for game 3 was pressed.");
		}
		else if ( buttonNumber == 4 ) {
			Debug.Log("Button for game 4 was pressed.");
		}
		else if ( buttonNumber == 5 ) {
			Debug.Log("Button for character import was pressed.");
		}
		else {
			Debug.Log("Button test was called on an unknown or incorrect button number.");
		}
	}
}
