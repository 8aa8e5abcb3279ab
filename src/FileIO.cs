//----------------------------------------------------------------
// FileIO.cs
//
// Misc. functionality for writing and reading to files.
//----------------------------------------------------------------
using System.IO;

//---------------------------------------------------------------
// FileIO
// Reads and writes text files in the current directory.
//----------------------------------------------------------------
internal class FileIO
{	
	// Constructor
	public FileIO()
	{
	}
	
	//---------------------------------------------------------------
	// ReadFromFile 
	// This function reads the lines of a file in the current
	// directory into lineArray and returns whether the read
	// succeeded.
	//----------------------------------------------------------------
	public bool ReadFromFile(string filename, ref string[] lineArray, int arraySize)
	{		
		bool successfulRead = false;
		string currentDir = Directory.GetCurrentDirectory();
		// The path uses a backslash separator and is relative to the process's working directory.
		currentDir += @"\";
		currentDir += filename;
		
		if (File.Exists(currentDir))
		{
			StreamReader streamReader = new StreamReader(currentDir);	
			try
			{
				int lineCount = 0;
				// Reading stops at end of file or after arraySize lines. Any slots not read keep
				// their previous contents.
				while(streamReader.Peek() != -1 && lineCount != arraySize)
				{		
					lineArray[lineCount] = streamReader.ReadLine();
					lineCount++;
				}
				// An existing but empty file still counts as a successful read.
				successfulRead = true;
			}
			catch
			{
				UnityEngine.Debug.Log("The file is empty or does not exist");
				// On a read error, slot 0 is set to a single space and false is returned.
				lineArray[0] = " ";
			}
			finally
			{
				streamReader.Close();
			}
		}
		
		return successfulRead;
	}
	
	//------------------------------
	// WriteToFile (single line overload)
	// Writes a single line to a file
	//------------------------------
	public void WriteToFile(string filename, string lineToWrite)
	{
		string currentDir = Directory.GetCurrentDirectory();
		currentDir += @"\";
		currentDir += filename;
		
		// StreamWriter opened this way replaces any existing file contents.
		StreamWriter streamWriter = new StreamWriter(currentDir);
		streamWriter.WriteLine(lineToWrite);
		streamWriter.Close();
		
		UnityEngine.Debug.Log("Wrote to file " + currentDir);
	}

	//-----------------------------
	// WriteToFile
	// Writes to a file
	//------------------------------
	public void WriteToFile(string filename, string[] writeArray, int arraySize)
	{
		string currentDir = Directory.GetCurrentDirectory();
		currentDir += @"\";
		currentDir += filename;
		
		StreamWriter streamWriter = new StreamWriter(currentDir);
		
		for (int i = 0; i < arraySize; i++)
		{
			streamWriter.WriteLine(writeArray[i]);
		}
		streamWriter.Close();
		
		UnityEngine.Debug.Log("Wrote to file " + currentDir);
	}
}
