using UnityEngine;
using System;
using Mono.Data.Sqlite;

public class MatchMeGame : MonoBehaviour
{

	/// <summary>
	/// Display order for the left column: slot i shows hand[frontIndexArray[i]]. Identity order
	/// here, so row i is hand card i.
	/// </summary>
	private int[] frontIndexArray = {0,1,2,3,4};
	/// <summary>
	/// Display order for the right column; SelectCards receives the hand index from this table, not
	/// the row number.
	/// </summary>
	private int[] backIndexArray = {0,1,2,3,4};

	private const int cardWidth = 100;
	private const int cardHeight = 150;
	/// <summary>
	/// The deck is read in five slices of MAX_HAND_CARDS, so BuildHand's handStart of 0..20 stays
	/// inside these 25 entries.
	/// </summary>
	private const int MAX_DECK_CARDS = 25;
	private const int MAX_HAND_CARDS = 5;
	private const int MAX_SEL_CARDS = 2;
	private const int whiteSpace = 100;
	private const int areaTop = 10;
	// Values for storing total number of last rows used
	private int columns = 0;
	private int rows = 0;
	
	private int selectedCardCount = 0;
	private int selectedCardCountLeft = 0;
	private int selectedCardCountRight = 0;
	private int prevCardIndLeft = 0;
	private int prevCardIndRight = 0;

	// Deck Manager
	private DeckManager deckMan;
	// Deck to store cards from database. 
	private Card[] deck; 
	// Hand to store current cards.
	private Card[] hand;
	// Selected cards.
	private Card[] selectedCards;
	// Keep track of numbers of selected cards.
	private int numErased = 0;
	// Erased cards to manipulate for second round.
	private Card[] erasedCards;

	// Match win variables.
	double matchesNeededToWin = 0;
	private int matchesMade = 0;									// Number of matches made.
	private bool completeRound = false;								// The user completed the round.
	private bool completeGame = false;								// The user completed the game.
	private bool playAllowed = true;								// Disallowed play when selecting pairs.
	private int roundsCompleted = 0;

	int handStart = 0;
	int frameCount = 0;
	// Setting up random values length of 0 to 1 for random card swapping.
	int rand1 = 0;
	int rand2 = 0;

	Rect quitButton;
	public GUISkin matchMeSkin;		

	/// <summary>
	/// Unity builds MonoBehaviours itself, so this constructor runs outside the normal Start flow;
	/// it only resets plain fields.
	/// </summary>
	public MatchMeGame()
	{
		InitGame();
	}
	
	public void InitGame()
	{
		// First we zero everything.
		columns = 0;
		rows = 0;
		matchesNeededToWin = 0;
		matchesMade = 0;
		completeRound = false;
		completeGame = false;
		playAllowed = true;
		roundsCompleted = 0;
		
		frameCount = 0;

		numErased = 0;
		
		selectedCardCountLeft = 0;
		selectedCardCountRight = 0;
		
		prevCardIndLeft = 0;
		prevCardIndRight = 0;
	}
	
	/// <summary>
	/// Order matters: selectedCards and hand must exist before DeselectCards, which reads both, and
	/// deck must be filled before any BuildHand.
	/// </summary>
	public void BuildDeck()
	{
		// Build the deck based on the Card class. Before we start the round.
		deckMan = new DeckManager();
		deck = new Card[MAX_DECK_CARDS];
		for(int i=0; i<MAX_DECK_CARDS; i++) {
			deck[i] = new Card();
		}
		
		// Also create hand here.
		hand = new Card[MAX_HAND_CARDS];
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			hand[i] = new Card();
		}
		
		// The selected cards in play.
		selectedCards = new Card[MAX_SEL_CARDS];
		for (int i=0; i<MAX_SEL_CARDS; i++) {
			selectedCards[i] = new Card();
		}

		// The erased cards.
		erasedCards = new Card[MAX_HAND_CARDS];
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			erasedCards[i] = new Card();
		}

		// Reset the selected cards to cover for some backup glitches.
		DeselectCards();
		
		// Get the deck database information, single call for now.
		deckMan.NewRetrieveCardData(ref deck, MAX_DECK_CARDS);
	}
	
	// Based on the round number contained in the roundsCompleted increment, build the next hand.
	public void BuildHand()
	{
		// Also create hand here.
		hand = new Card[MAX_HAND_CARDS];
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			hand[i] = new Card();
		}
		
		// Determine the round and add cards accordingly.
		if (roundsCompleted == 1)
		{ handStart = 5; } 
		else if (roundsCompleted == 2)
		{ handStart = 10; }
		else if (roundsCompleted == 3)
		{ handStart = 15; }
		else if (roundsCompleted == 4)
		{ handStart = 20; }
		else
		{ handStart = 0; }
		
		// Run a loop to add all 5 hand cards each from the deck.
		SetHandCards(handStart);
	}
	
	/// <summary>
	/// deckCard must be at most MAX_DECK_CARDS - MAX_HAND_CARDS (20); a larger start runs past the
	/// end of deck.
	/// </summary>
	public void SetHandCards(int deckCard)
	{
		// For 5 hand cards, add them to our hand from the deck.
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			// Shares the Card objects with deck, so setSelected and SetMatched on a hand card also
			// mark that deck entry.
			hand[i] = deck[deckCard];
			deckCard++;
		}
	}

	/// <summary>
	/// sideClicked 1 is the left (front) column and fills selectedCards[0]; 2 is the right (back)
	/// column and fills selectedCards[1]. Any other value changes nothing.
	/// </summary>
	public void SelectCards(int cardIndex, int sideClicked)
	{ 
		if (playAllowed) {
			// Choose left hand cards first.
			if (sideClicked == 1 && selectedCardCountLeft == 0) {
				// Just handle the left one.
				hand[cardIndex].setSelected();
				hand[cardIndex].IncrementClickCount();
				selectedCardCount++;
				selectedCardCountLeft++;
				prevCardIndLeft = cardIndex;
				selectedCards[0].SetCardID(hand[cardIndex].GetCardID());
				selectedCards[0].SetBoxID(hand[cardIndex].GetBoxID());
				selectedCards[0].setFront(hand[cardIndex].GetFront());
				selectedCards[0].setBack(hand[cardIndex].GetBack());
			}
			// Choose left hand cards again (overwriting existing left hand decision).
			else if (sideClicked == 1 && selectedCardCountLeft > 0) {
				hand[prevCardIndLeft].setUnselected();
				hand[cardIndex].setSelected();

				prevCardIndLeft = cardIndex;
				selectedCards[0].SetCardID(hand[cardIndex].GetCardID());
				selectedCards[0].SetBoxID(hand[cardIndex].GetBoxID());
				selectedCards[0].setFront(hand[cardIndex].GetFront());
				selectedCards[0].setBack(hand[cardIndex].GetBack());
			}
			// Choose right hand cards.
			else if (sideClicked == 2 && selectedCardCountRight == 0) {
				// Just handle the right one.
				hand[cardIndex].setSelected();
				hand[cardIndex].IncrementClickCount();
				selectedCardCount++;
				selectedCardCountRight++;
				prevCardIndRight = cardIndex;
				selectedCards[1].SetCardID(hand[cardIndex].GetCardID());
				selectedCards[1].SetBoxID(hand[cardIndex].GetBoxID());
				selectedCards[1].setFront(hand[cardIndex].GetFront());
				selectedCards[1].setBack(hand[cardIndex].GetBack());
			}
			// Choose right hand cards again (overwriting existing right hand decision).
			else if (sideClicked == 2 && selectedCardCountRight > 0) {
				hand[prevCardIndRight].setUnselected();
				hand[cardIndex].setSelected();

				prevCardIndRight = cardIndex;
				selectedCards[1].SetCardID(hand[cardIndex].GetCardID());
				selectedCards[1].SetBoxID(hand[cardIndex].GetBoxID());
				selectedCards[1].setFront(hand[cardIndex].GetFront());
				selectedCards[1].setBack(hand[cardIndex].GetBack());
			}

			// Once both sides are chosen, stop play until the pair is checked.
			if (selectedCardCount == 2) {
				playAllowed = false;
			}
		}
	}
	
	// Deselect all cards.
	public void DeselectCards()
	{
		// Deselect based on selected cards being same as one in hand.
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			for (int j=0; j<MAX_SEL_CARDS; j++) {
				if (selectedCards[j].GetCardID() == hand[i].GetCardID()) {
					Debug.Log("Deselect cards: "+i);
					hand[i].setUnselected();
				}
			}
		}
		
		for (int i=0; i<MAX_SEL_CARDS; i++) {
			selectedCards[i].SetCardID(-1);
			selectedCards[i].SetBoxID(-1);
			selectedCards[i].setFront(string.Empty);
			selectedCards[i].setBack(string.Empty);
		}
		selectedCardCount = 0;
		selectedCardCountLeft = 0;
		selectedCardCountRight = 0;

		playAllowed = true;
	}

	// In selected args, check array[0] and array[1] for a match.
	public bool CheckMatch(){
		DebugGetSelected();
		if (selectedCards[0].GetCardID() == selectedCards[1].GetCardID()) {
			Debug.Log(selectedCards[0].GetCardID()+" is selected.");
			selectedCards[0].SetMatched();
			selectedCards[1].SetMatched();

			// Set the match to true.
			for (int i=0; i<MAX_HAND_CARDS; i++) {
				if (hand[i].GetSelected()) {
					hand[i].SetMatched();
					// Stores into slot numErased for every selected hand card; both selected cards
					// land in the same slot because numErased rises once per match.
					erasedCards[numErased].SetCardID(hand[i].GetCardID());
					erasedCards[numErased].SetBoxID(hand[i].GetBoxID());
					erasedCards[numErased].setFront(hand[i].GetFront());
					erasedCards[numErased].setBack(hand[i].GetBack());
				}
			}
			numErased++;

			matchesMade++;
			Debug.Log("Matches made: "+matchesMade+" and matches to win "+matchesNeededToWin);
			
			// matchesNeededToWin is 25 / 5 = 5, one match per card in the hand.
			if (matchesMade >= matchesNeededToWin ) {
				completeRound = true;
			} 

			DeselectCards();
			
			playAllowed = true;

			return true;

		} else {
			
			DeselectCards();
			
			playAllowed = true;

			return false;
		}
	}
	
	void Start()
	{
		// Values to store total number of rows used. 
		columns = 1;
		rows = 5;
		// For match to win.
		matchesNeededToWin = ( MAX_DECK_CARDS / rows );	
		// Allow play.
		playAllowed = true;
		// Build the quit button and skin.
		quitButton = new Rect(10,10,100,50); 
		matchMeSkin = Resources.Load("MatchMeSkin") as GUISkin;

		// First create the deck to be used.
		BuildDeck();
		// Create a card hand.
		roundsCompleted = 0;
		// Must follow BuildDeck, because BuildHand copies from deck.
		CreateFirstRound();

		Debug.Log("Start: Out");
	}

	/// <summary>
	/// Rebuilds only the hand from the existing deck; unlike Start it does not call BuildDeck or
	/// reset roundsCompleted.
	/// </summary>
	void Reload()
	{
		// Values to store total number of rows used. 
		columns = 1;
		rows = 5;
		// For match to win.
		matchesNeededToWin = ( MAX_DECK_CARDS / rows );	
		// Allow play.
		playAllowed = true;
		// Build the quit button and skin.
		quitButton = new Rect(10,10,100,50); 
		matchMeSkin = Resources.Load("MatchMeSkin") as GUISkin;
		
		// Create a card hand.
		BuildHand();
		
		Debug.Log("Start: Out");
	}
	
	void CreateFirstRound()
	{		
		BuildHand();
		
		// Set the random numbers
		SetRandomNumbers();
		
		// We're no longer creating a round.
		matchesMade = 0;
		completeRound = false;
		// We should be able to play.
		playAllowed = true;
	}

	void CreateNewRound()
	{
		// Initialize and reset the game.
		InitGame();
		Reload();
	}
	
	void OnGUI()
	{		
		// Assign the skin.
		GUI.skin = matchMeSkin;

		// Check if round is complete.
		if (completeRound) {

			// Save the hand's card data.
			deckMan.UpdateCardData(hand, MAX_HAND_CARDS, "character");

			// And create round prompt.
			CreateRoundPrompt();
		}
		else if (!completeRound && !completeGame) {
			// Ok since the round is not complete, just play our game.
			// First call the grid builder.
			GridBuilder();

			// No allowed playing.
			if (!playAllowed) {
				// Counts OnGUI calls, not rendered frames; OnGUI can run several times per frame,
				// so the delay is shorter than 50 frames.
				frameCount++;
				if (frameCount >= 50) {
					CheckMatch();
					frameCount = 0;
				}
			}
			
			// Build the Quit Button
			if (GUI.Button(quitButton,"Quit")) {
				Debug.Log("User has quit.");
				Application.LoadLevel("MainMenu");
			}
		}
		else if (completeGame) {
		}
	}
	
	// Build the card grid for our hand.
	public void GridBuilder()
	{
		float ypos = areaTop;
		// Left margin of one card width plus a fifth of whiteSpace: 100 + 20 = 120.
		float xpos = (cardWidth+whiteSpace/5);
		
		int i;
		for( i=0; i<MAX_HAND_CARDS; i++)
		{
			if (!hand[i].GetMatched()) {
				if(GUI.Button(new Rect(xpos,ypos,cardWidth,cardHeight),hand[frontIndexArray[i]].GetFront()))
				{
					SelectCards(frontIndexArray[i], 1);  
				}
			}
			
			ypos = (ypos+(cardHeight+10));

			if(!playAllowed && frameCount > 50)
			{
				frameCount = 0;
			}
		}
		
		ypos = areaTop;
		
		int j;
		for( j=0; j<MAX_HAND_CARDS; j++)
		{
			if(!hand[backIndexArray[j]].GetMatched()) {
				// The right column mirrors the left margin from the screen's right edge:
				// Screen.width - 240.
				if(GUI.Button(new Rect(Screen.width-(xpos*2.0f),ypos,cardWidth,cardHeight),hand[backIndexArray[j]].GetBack()))
				{
					SelectCards(backIndexArray[j], 2);  
				}
			}
			ypos= (ypos+(cardHeight+10));
		}
		
		ypos = areaTop;

		// Selected cards
		float posX = (Screen.width / 2) - cardWidth;
		GUI.Button(new Rect(posX, ypos, cardWidth, cardHeight), selectedCards[0].GetFront());
		ypos += (cardHeight + 10);
		GUI.Button(new Rect(posX, ypos, cardWidth, cardHeight), selectedCards[1].GetBack());
	}

	// Round Prompt
	private void CreateRoundPrompt(){

		int w = 400;
		int h = 400;
		
		GUI.BeginGroup(new Rect((Screen.width/2)-(w/2),(Screen.height/2)-(h/2),w,h));
		
		// Congratulations
		GUI.Box(new Rect(0,0,w,h/8),"Congratulations! Round complete!");
		
		// Back to menu button
		if(GUI.Button(new Rect(w/2-w/8,h/4+areaTop,w/4,h/8),"Back to Menu"))
		{
			Application.LoadLevel("MainMenu");
		}

		GUI.EndGroup();
	}

	// Run on Start.
	private void SetRandomNumbers(){
		// Int Range excludes the upper bound, so each value is 0 or 1.
		rand1 = UnityEngine.Random.Range(0,2);
		rand2 = UnityEngine.Random.Range(0,2);
	}

	// Debug for Matched element
	private void DebugGetMatched()
	{
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			Debug.Log("Card "+i+".getmatched returns "+hand[i].GetMatched());
		}
	}

	// Debug for Selected element
	private void DebugGetSelected()
	{
		for (int i=0; i<MAX_HAND_CARDS; i++) {
			Debug.Log("Card "+i+".getselected returns "+hand[i].GetSelected());
		}
	}
}
