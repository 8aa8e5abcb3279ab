//-------------------------------------------------
// CharacterSetManager.cs
// Holds the logic that transfer a .chset file into
// the character database.
//-------------------------------------------------


//--------------------------------------------------
// CharacterSetManager
// Holds the logic that allows the transfer of a 
// .chset file into the character database.
//--------------------------------------------------
internal class CharacterSetManager
{
	//------------------
	// Constant variable holding the size of the 
	// array in the .chset, in other words, what the
	// maximum amount of characters and reading should be.
	//------------------
	private const int MAX_CHAR_PLUS_READING = 200;
	
	//---------------------------------------------------
	// CharacterSetManager
	// Default constructor.
	//--------------------------------------------------
	public CharacterSetManager()
	{
	}
	
	
	//--------------------------------------------------
	// ImportCharacterSet
	// Imports the character set and transfers it to 
	// the character database.
	//--------------------------------------------------
	public void ImportCharacterSet()
	{
		FileIO fileIO = new FileIO(); // Create a new FileIO class so that we can read from the file.
		string[] providedStringArray = new string[MAX_CHAR_PLUS_READING];
		string[] stringArray = new string[MAX_CHAR_PLUS_READING];

		// Lines past the end of the file stay null. Only the first 200 lines are read, giving 100
		// front/back pairs.
		fileIO.ReadFromFile("japan001.chset", ref providedStringArray, MAX_CHAR_PLUS_READING); // Read the file.
		
		// Add single quotes around each item in string.
		for (int i = 0; i < MAX_CHAR_PLUS_READING; i++)
		{
			string apostrophe = "'";
			
			// Values are inserted into the SQL text as written, so each one is wrapped in single
			// quotes here and any apostrophe inside is doubled. A missing line (null) becomes the
			// empty literal ''.
			stringArray[i] = apostrophe + (providedStringArray[i] ?? string.Empty).Replace(apostrophe, "''") + apostrophe;
		}
	

		// cardID
		// boxID
		// front
		// back
		int[] intValueCardID = new int[MAX_CHAR_PLUS_READING / 2];
		int[] intValueBoxID = new int[MAX_CHAR_PLUS_READING / 2];
		string[] frontDynamicArray = new string[MAX_CHAR_PLUS_READING / 2];
		string[] backDynamicArray = new string[MAX_CHAR_PLUS_READING / 2];

		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			// Card IDs are the pair positions 0..99 and every card starts in box 0. Importing the
			// file again inserts the same IDs a second time.
			intValueCardID[j] = j;
			intValueBoxID[j] = 0;	
		}
		

		// This manipulates the strings array so that the front is extracted and put into the front array.
		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			if (0 == j) {
				frontDynamicArray[j] = stringArray[j];
			} else {
				// Fronts sit on the even lines of the file. For example, j = 3 reads line 6. When
				// j = 0, j * 2 is also 0, so both branches pick the same line.
				frontDynamicArray[j] = stringArray[j * 2];
			}
		}

		
		// This manipulates the strings array so that the back is extracted and put into the back array.
		int frontOffset = 0; // this is here so that we can offset the back index by one everytime we work out a back index
		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			int backIndex = 0;
			// frontOffset always equals j + 1, so backIndex = 2j + 1. The backs are the odd lines;
			// for example, j = 3 reads line 7, right after its front on line 6.
			frontOffset++;
			backIndex = j + frontOffset;
			backDynamicArray[j] = stringArray[backIndex];
		}

		// This segment of code is for debugging purposes. It simply writes the 
		// contents of the front and back arrays to the console.
		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			UnityEngine.Debug.Log("Front" + j + "is" + frontDynamicArray[j]);
		}
		
		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			UnityEngine.Debug.Log("Back" + j + "is" + backDynamicArray[j]);
		}

		Database character = new Database("character.db");
		string[] characterColumns = new string[]{"cardID", "boxID", "front", "back"};
		// Column order must match characterColumns. The two arrays are paired by index.
		string[] columnTypes = new string[]{"int", "int", "nvarchar(5)", "varchar(50)"};
		
		// Create a table if it doesn't exist.
		if (character.CheckTableExists("character") == false)
		{
			character.CreateTable("character", characterColumns, columnTypes);
		}

		// Insert into the database for store.
		for (int j = 0; j < MAX_CHAR_PLUS_READING / 2; j++)
		{
			string[] insertData = new string[4];
            insertData[0] = intValueCardID[j].ToString();
			insertData[1] = intValueBoxID[j].ToString();
			insertData[2] = frontDynamicArray[j];
			insertData[3] = backDynamicArray[j];
			UnityEngine.Debug.Log("Before Insert into front is " + frontDynamicArray[j] + " and values[2] is " + insertData[2]);
			character.InsertIntoSpecific("character", characterColumns, insertData);
			UnityEngine.Debug.Log("End insert");
		}

        character.CloseConnection();
    }
}
