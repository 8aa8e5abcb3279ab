using System;
//--------------------------------------------------
// DeckManager
// Loads cards from the character database box by
// box and moves answered cards to the next box.
//--------------------------------------------------
internal class DeckManager
{
	private int masterDataEntryIndex; // The masterDataEntryIndex is here so that the cardID of all the successfuly extracted rows from
	// the data base are stored in the cardArray in separate indexes IF some of the database rows fail to pass box requirements.
	private bool dataNotFound; // A flag for checking if those rows pass box requirements.
	private bool currentIndexStored;

	//----------------------------------------------
	// DeckManager
	//----------------------------------------------
	public DeckManager()
	{
		masterDataEntryIndex = 0;
		dataNotFound = true;
		currentIndexStored = false;
	}

	//---------------------------------------------
	// GetColumnCount
	//---------------------------------------------
	public int GetColumnCount(string tableName, string[] column)
	{
		string[] columnCountParameter = new string[1];
		columnCountParameter[0] = "COUNT(" + column[0] + ")";
		
		Database database = new Database("character.db");
		var cardNumber = database.SelectFrom(tableName, columnCountParameter); // NOTE: you might have to use the full
		// get column count high parameters such as COUNT(DISTINCT).
		cardNumber.Read(); // Need to read
		// COUNT always returns one row, so a single Read() is enough.
		int result = cardNumber.GetInt32(0); // Get integer data
		cardNumber.Close(); // Close the reader
		cardNumber = null;
		database.CloseConnection();
		database = null;

		UnityEngine.Debug.Log("The column count is " + result + " for column " + column[0]);

		return result;
	}


	public void DebugColumnExists()
	{
        var name = "character";
        var param = new[] { "boxID" };
        int num = -1;
        
        num = GetColumnCount(name, param);
        UnityEngine.Debug.Log("Successfully returned: " + num);

        param[0] = "cardID";
        num = GetColumnCount(name, param);
        UnityEngine.Debug.Log("Successfully returned: " + num);

        param[0] = "front";
        num = GetColumnCount(name, param);
        UnityEngine.Debug.Log("Successfully returned: " + num);

        param[0] = "back";
        num = GetColumnCount(name, param);
        UnityEngine.Debug.Log("Successfully returned: " + num);

    }

	
	//----------------------------------------------
	// NewRetrieveCardData
	//----------------------------------------------
	public void NewRetrieveCardData(ref Card[] dataArray, int dataSize)
	{
		
		string tableName = "character"; // Name of table to query
		string[] items = new string[1]; // Items to be listed from query.
		items[0] = "COUNT (DISTINCT cardID)"; // Debug
		string[] column = new string[1]; 
		column[0] = "boxID"; // Debug

		
		string[] columns = new string[2];
		columns[0] = "boxID";
		columns[1] = "cardID";
		
		string[] operation = new string[1]; // Debug
		operation[0] = "=";
		
		string[] operations = new string[2];
		operations[0] = "=";
		operations[1] = "=";
		
		string[] values = new string[1]; // Debug
		values[0] = "0";
		
		string[] valuesTwo = new string[2];
		valuesTwo[0] = "0";
		valuesTwo[1] = "0";

		// This loop serves to decide how many cards are in each RECOMMENDED box.
		// Utilising this method ensures that RECOMMENDED box requirements are met.
		int[] cardIDArray = new int[dataSize];
		int[] boxIDArray = new int[dataSize];
		string[] frontArray = new string[dataSize];
		string[] backArray = new string[dataSize];
		int cardCount = 0;
		int dataCount = 0;
		
		// Following for all boxes
		for (int boxID = 0; boxID < 5; boxID++)
		{
			// Have to reset after the first query
			if (boxID > 0)
			{
				items[0] = "COUNT (DISTINCT cardID)";
				column[0] = "boxID";
				columns[0] = "boxID";
				columns[1] = "cardID";
				operation[0] = "=";
				operations[0] = "=";
				operations[1] = "=";
				values[0] = "i";
				valuesTwo[0] = "i";
				valuesTwo[1] = "i";
			}
			
			
			// For box 0 this leaves valuesTwo[0] unchanged. The box is written again before each
			// row lookup.
			SetArrayBoxNumbers(ref valuesTwo, boxID);
			values[0] = boxID.ToString();
			Database database = new Database("character.db");	
			// This counts the distinct cards in the current box. The count is reused for the row
			// loop below.
			var cardNumber = database.SelectFromWhere(tableName, items, column, operation, values, true);
			cardNumber.Read();
			if(!cardNumber.IsDBNull(0))
			{
				UnityEngine.Debug.Log(boxID);
				cardCount = cardNumber.GetInt32(0);
			}
			cardNumber.Close();
			cardNumber = null;
			database.CloseConnection();
			database = null;
			
			UnityEngine.Debug.Log("The amount of cards in box " + boxID + " is " + cardCount);
			// Extract the cards from the box, based upon the quantity of cards in the box.
			for (int cardID = 0; cardID < 25; cardID++) 
			{
				// As long as the box has reached RECOMMENDED requirements, and the array has not been filled, keep
				// getting data from the RECOMMENDED boxes (which is all of them).
				if (cardCount >= 5 && dataCount < dataSize) 
				{
					valuesTwo[0] = boxID.ToString();
					// The lookup matches both box and cardID, so only cards with IDs 0..24 can be
					// drawn from each box.
					valuesTwo[1] = cardID.ToString();
					
					// If his is the first data extracted, store the current data entry.
					if (!currentIndexStored)
					{
						masterDataEntryIndex = cardID;
						currentIndexStored = true;
					}

					// This code adds one to the masterDataEntryIndex ONLY if data was obtained from a valid row.
					if (!dataNotFound)
					{
						masterDataEntryIndex++;
					}
					
					items[0] = "cardID";
					
					UnityEngine.Debug.Log("n is " + cardID);
					// This call sets dataNotFound, which gates the lookups below and the next
					// advance of masterDataEntryIndex.
					cardIDArray[masterDataEntryIndex] = GetIntTypeData(tableName, items, columns, operations, valuesTwo, cardID);
			
					// If a row could be retrieved from the above function, acquire further information. Also stops extraction from exceeding
					// 25.
					if (!dataNotFound && cardID < 25) 
					{
						UnityEngine.Debug.Log(cardID);
						UnityEngine.Debug.Log("Data: " + cardIDArray[masterDataEntryIndex]);
						items[0] = "boxID";
						boxIDArray[masterDataEntryIndex] = GetIntTypeData(tableName, items, columns, operations, valuesTwo, cardID);

						items[0] = "front";
						frontArray[masterDataEntryIndex] = GetStringTypeData(tableName, items, columns, operations, valuesTwo);
						UnityEngine.Debug.Log("Data: " + frontArray[masterDataEntryIndex]);
						items[0] = "back";
						backArray[masterDataEntryIndex] = GetStringTypeData(tableName, items, columns, operations, valuesTwo);
						dataCount++;
					}	
				}
			}
		}
		for (int i = 0; i < dataSize; i++)
		{
			// dataArray must hold dataSize constructed Cards. Slots that were never filled get ID
			// 0 and box 0, and keep their previous sides.
			dataArray[i].SetCardID(cardIDArray[i]);
			dataArray[i].SetBoxID(boxIDArray[i]);
			// A null front or back keeps the card's existing side.
			if (frontArray[i] != null)
			{
				dataArray[i].setFront(frontArray[i]);
			}
			if (backArray[i] != null)
			{
				dataArray[i].setBack(backArray[i]);
			}

			
			UnityEngine.Debug.Log("Array loop: " + i);
			UnityEngine.Debug.Log(dataArray[i].GetCardID());
			UnityEngine.Debug.Log(dataArray[i].GetBoxID());
			UnityEngine.Debug.Log(dataArray[i].GetFront());
			UnityEngine.Debug.Log(dataArray[i].GetBack());
		}
	}

	//--------------------------------------------
	// GetIntTypeData
	//--------------------------------------------
	private int GetIntTypeData(string tableName, string[] items, string[] columns, string[] operations, string[] values, int rowIndex)
	{
		int result = 0; // Zero for initialisation.
		
		Database database = new Database("character.db");
		var data = database.SelectFromWhereAnd(tableName, items, columns, operations, values);
		// A missing row counts as not found. dataNotFound is set as a side effect here and is read
		// by NewRetrieveCardData.
		if (data.Read() && !data.IsDBNull(0))
		{
			result = data.GetInt32(0);
			dataNotFound = false;
		}
		else
		{
			dataNotFound = true;
		}
		
		data.Close();
		data = null;
		database.CloseConnection();
		database = null;

		return result;
	}


	private string GetStringTypeData(string tableName, string[] items, string[] columns, string[] operations, string[] values)
	{
		string result = string.Empty;
		
		Database database = new Database("character.db");
		var data = database.SelectFromWhereAnd(tableName, items, columns, operations, values);
		data.Read();
		if (!data.IsDBNull(0))
		{
			result = data.GetString(0);
		}
		
		data.Close();
		data = null;
		database.CloseConnection();
		database = null;
		
		return result;
	}


	
	//--------------------------------------------
	// SetArrayBoxNumbers
	//--------------------------------------------
	private void SetArrayBoxNumbers(ref string[] values, int i)
	{
		if (i == 1)
		{
			values[0] = "1";
		}
		else if (i == 2)
		{
			values[0] = "2";
		}
		else if (i == 3)
		{
			values[0] = "3";
		}
		else if (i == 4)
		{
			values[0] = "4";
		}
	}

	//---------------------------------------------
	// updateCardData
	//--------------------------------------------
	public void UpdateCardData(Card[] cardArray, int arraySize, string tableName)
    {
		Card[] tempArray = new Card[arraySize];
		int count = 0;

		for(int i = 0; i < arraySize; i++)
        {
			// Default Cards are created so that every slot can be written into by index.
			tempArray[i] = new Card();
        }

		for(int i = 0; i < arraySize; i++)
        {
			// Only cards clicked exactly twice are written back, and each one moves up one box.
			if(cardArray[i].GetClickCount() == 2)
            {
				tempArray[count].SetCardID(cardArray[i].GetCardID());
				if(cardArray[i].GetBoxID() < 5)
                {
					tempArray[count].SetBoxID(cardArray[i].GetBoxID() + 1);
				}
				tempArray[count].setFront(cardArray[i].GetFront());
				tempArray[count].setBack(cardArray[i].GetBack());
				count++;
            }
        }
		
		string[] colUpdate = { "boxID" };
		string[] operUpdate = { "=" };
		string[] colCond = { "cardID" };
		string[] operCond = { "=" };
		for(int i = 0; i < count; i++)
        {
			string functionUpdate = tempArray[i].GetBoxID().ToString();
			string[] valuesCond = { tempArray[i].GetCardID().ToString() };
			// A new connection is opened per card and closed at the end of the loop.
			Database database = new Database("character.db");
			var updateData = database.UpdateWhereOnce(tableName, colUpdate, operUpdate, functionUpdate, colCond, operCond, valuesCond);
            updateData.Close();
            updateData = null;

            string[] items = { "cardID" };
            string[] column = { "boxID" };
            string[] operation = { "=" };
            string[] values = { tempArray[i].GetBoxID().ToString() };
			var debugData = database.SelectFromWhere(tableName, items, column, operation, values, true);
			debugData.Read();
            debugData.GetInt32(0);
			debugData.Close();
            debugData = null;
			database.CloseConnection();
        }
    }
}
