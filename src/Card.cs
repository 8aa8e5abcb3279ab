//--------------------------------------------------
// Card.cs
// Misc. functionality for storing card data.
//--------------------------------------------------


//--------------------------------------------------
// Card
// Holds data and functions for setting and getting
// card data (and sides).
//--------------------------------------------------
public class Card
{
	// Variables to store the card's data
	// cardID - card ID, is unique across the whole set of cards
	// boxID - box number it is situated in
	// front - front side of card
	// back - back side of card
	// matched - has it been given a match
	private int cardID;
	private int boxID;
	private string front;
	private string back;
	private bool matched;
	private bool selected;
	private int sidesSelected;
	private int clickCount;

	//--------------------------------------------------
	// Card (overload version 1)
	// Initialises a card using the version of the 
	// initialiseCard function which doesn't take
	// variables.
	//--------------------------------------------------
	public Card()
	{
		InitialiseCard();
	}

	//--------------------------------------------------
	// Card (overload version 2)
	// Initialises a card using the version of the
	// initialiseCard function which takes two strings.
	//--------------------------------------------------
	public Card(string front, string back)
	{
		InitialiseCard(front, back);
	}

	//--------------------------------------------------
	// Card (overload version 3)
	// Initialises a card using the version of the
	// initialiseCard function which takes four variables
	// (two ints and two strings).
	//--------------------------------------------------
	public Card(int cardID, int boxID, string front, string back)
	{
		InitialiseCard(cardID, boxID, front, back);
	}

	//--------------------------------------------------
	// NewCard
	// Creates a representation of a card.
	//--------------------------------------------------
	public void NewCard()
	{
		cardID = 0;
		boxID = 0;
		front = "a";
		back = "b";
		matched = false;
		clickCount = 0;
	}

	//--------------------------------------------------
	// InitialiseCard (version 1)
	// Initialises a representation of a card with empty
	// sides. Used by the default constructor. 
	//--------------------------------------------------
	private void InitialiseCard()
	{
		// NewCard resets clickCount. The fields below then replace its placeholder sides with
		// empty ones.
		NewCard();
		cardID = 0;
		boxID = 0;
		front = string.Empty;
		back = string.Empty;
		matched = false;
		selected = false;
	}

	//--------------------------------------------------
	// InitialiseCard (version 2)
	// Initialises a representation of a card fronts and backs
	//--------------------------------------------------
	private void InitialiseCard(string front, string back)
	{
		NewCard();
		cardID = 0;
		boxID = 0;
		this.front = front;
		this.back = back;
		matched = false;
		selected = false;
	}
	
	//-------------------------------------------------
	// InitialiseCard (version 3)
	// Initialises a representation of a card withh ints and string
	// variables.
	//-------------------------------------------------
	private void InitialiseCard(int cardID, int boxID, string front, string back)
	{
		NewCard();
		// SetAllCardData does not reset selected or clickCount. Those come from field defaults and
		// NewCard.
		SetAllCardData(cardID, boxID, front, back);
	}

	//--------------------------------------------------
	// GetSetCardIDFunctions
	// These functions are used to manipulate cardID.
	//--------------------------------------------------
	public int GetCardID()
	{
		return cardID;
	}

	public void SetCardID(int cardID)
	{
		this.cardID = cardID;
	}

	//--------------------------------------------------
	// GetSetBoxIDFunctions
	// These functions are used to manipulate boxID.
	//--------------------------------------------------
	public int GetBoxID()
	{
		return boxID;
	}

	public void SetBoxID(int boxID)
	{
		this.boxID = boxID;
	}

	//--------------------------------------------------
	// GetSetFrontFunctions
	// This manipulates the front of the card.
	//--------------------------------------------------
	public string GetFront()
	{
		return front;
	}

	public void setFront(string front)
	{
		this.front = front;
	}


	//--------------------------------------------------
	// GetSetBackFunctions
	// This manipulates the back of the card.
	//--------------------------------------------------
	public string GetBack()
	{
		return back;
	}

	public void setBack(string back)
	{
		this.back = back;
	}

	//--------------------------------------------------
	// GetMatched 
	// This function is used to return the matched status
	//--------------------------------------------------
	public bool GetMatched()
	{
		return matched;
	}

	//-------------------------------------------------
	// SetAllCardData 
	// This function sets all card data to given values
	//-------------------------------------------------
	public void SetAllCardData(int cardID, int boxID, string front, string back)
	{
		this.cardID = cardID;
		this.boxID = boxID;
		this.front = front;
		this.back = back;
		// Setting data always clears matched, while selection and click count are kept.
		matched = false;
	}
	
	//--------------------------------------------------
	// ChangeBoxID
	// This function is used to change the box ID.
	//--------------------------------------------------
	public void ChangeBoxID(int newBoxID)
	{
		boxID = newBoxID;
	}

	//--------------------------------------------------
	// SetMatched
	// This function is used to set a card as matched.
	//--------------------------------------------------
	public void SetMatched()
	{
		matched = true;
	}

	//--------------------------------------------------
	// SetUnmatched
	// This function is used to set a card as unmatched.
	//--------------------------------------------------
	public void SetUnmatched() 
	{
		matched = false;
	}

	//--------------------------------------------------
	// SetSelected
	// This sets the selected status of the card.
	//--------------------------------------------------
	public void setSelected()
	{
		// selected becomes true only when the side count could still grow, meaning it was 0 or 1.
		if (IncrementSidesSelected()) 
		{
			selected = true;
		}
	}

	//--------------------------------------------------
	// SetUnselected
	// This clears the selected status of the card.
	//--------------------------------------------------
	public void setUnselected()
	{
		// selected is cleared even if the decrement was refused at 0.
		DecrementSidesSelected();
		selected = false;
	}

	//--------------------------------------------------
	// GetSelected
	// This function returns the selected status of the 
	// card.
	//--------------------------------------------------
	public bool GetSelected()
	{
		return selected;
	}

	//---------------------------------------------------
	// IncrementSidesSelected
	// This function increments sidesSelected.
	//---------------------------------------------------
	private bool IncrementSidesSelected()
	{
		// sidesSelected stays within 0..2. An increment at 2 is refused, and selected is not
		// changed.
		if (sidesSelected <= 1) 
		{
			sidesSelected++;
			return true;
		} 
		else 
		{
			UnityEngine.Debug.Log("Error: Tried to increment sidesSelected when sidesSelected is " + sidesSelected);
			return false;
		}
	}

	//---------------------------------------------------
	// DecrementSidesSelected
	// This function decrements sidesSelected.
	//---------------------------------------------------
	private bool DecrementSidesSelected()
	{
		if (sidesSelected >= 1)
		{
			sidesSelected--;
			return true;
		}
		else 
		{
			UnityEngine.Debug.Log("Error: Tried to decrement sidesSelected when sidesSelected is " + sidesSelected);
			return false;
		}
	}

	//---------------------------------------------------
	// ClearAllSidesSelected
	// This function sets sidesSelected to 0.
	//---------------------------------------------------
	private bool ClearAllSidesSelected()
	{
		sidesSelected = 0;
		return true;
	}

	//---------------------------------------------------
	// IncrementClickCount
	// This function increments the click count.
	//---------------------------------------------------
	public bool IncrementClickCount()
	{
		// The count is not capped. UpdateCardData acts only when it equals exactly 2.
		clickCount++;
		UnityEngine.Debug.Log("Click count incremeneted. Current: " + clickCount);
		return true;
	}
	
	//---------------------------------------------------
	// ResetClickCount
	// This function resets the click count back to zero.
	//---------------------------------------------------
	public void resetClickCount()
	{
		clickCount = 0;
	}

	//--------------------------------------------------
	// GetClickCount
	// This function returns the click count.
	//--------------------------------------------------
	public int GetClickCount()
	{
		return clickCount;
	}
}
