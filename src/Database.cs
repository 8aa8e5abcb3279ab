/*
 * Wraps one SQLite connection per instance and builds SQL text from table names, column lists and
 * values. Most statements run through ExecuteQuery, while the WHERE-based selects bind their
 * values as @value0, @value1 and so on. Every call returns the live reader, which is also kept in
 * a field, so callers read it and then close it or call CloseConnection. Table existence is
 * tracked outside SQLite: CreateTable records the name in tableCheck.txt through FileIO, and
 * CheckTableExists scans that file instead of querying the database.
 */
using System;
using Mono.Data.Sqlite;
public class Database
{
	private SqliteConnection connection;
	private SqliteCommand command;
	private SqliteDataReader dataReader;
	private string sql;
	/// <summary>
	/// The connection opens here, so each instance must be released with CloseConnection.
	/// </summary>
	public Database(string dbFilename)
	{
		EstablishConnection(dbFilename);
	}
	
	public void EstablishConnection(string dbFilename)
	{
		UnityEngine.Debug.Log("Establishing connection");
		// Version=3 selects the SQLite 3 format, and UseUTF16Encoding makes newly created database
		// files store text as UTF-16.
		connection = new SqliteConnection("Data Source =" + dbFilename + "; Version=3; UseUTF16Encoding=True;");
		connection.Open();
		UnityEngine.Debug.Log("Connection to " + dbFilename + " established.");
	}
	
	/// <summary>
	/// Closes the reader before its connection and nulls every field, so a second call does
	/// nothing. Any later query on this instance fails, because connection is then null.
	/// </summary>
	public void CloseConnection()
	{
		command = null;
		if (dataReader != null)
		{
			dataReader.Close();
		}
		dataReader = null;
		if (connection != null)
		{
			connection.Close();
		}
		connection = null;
		UnityEngine.Debug.Log("Database disconnection logged.");
	}
	
	
	public SqliteDataReader ExecuteQuery(string sqlQuery)
	{
		if (dataReader != null)
		{
			dataReader.Close();
		}
		command = connection.CreateCommand();
		command.CommandText = sqlQuery;
		// The reader is kept in a field so that CloseConnection, or the next query here, can
		// close it.
		dataReader = command.ExecuteReader();

		return dataReader;
	}

	/// <summary>
	/// Unlike the one-argument overload, this one does not close an earlier reader. It records
	/// tableName only after ExecuteReader returns, so a failing statement records nothing.
	/// </summary>
	public SqliteDataReader ExecuteQuery(string sqlQuery, string tableName)
	{
		command = connection.CreateCommand();
		command.CommandText = sqlQuery;
		dataReader = command.ExecuteReader();
		
		StoreTableExists(tableName);

		return dataReader;
	}

	private SqliteDataReader ExecuteParameterisedQuery(string sqlQuery, string[] parameterValues)
	{
		command = connection.CreateCommand();
		command.CommandText = sqlQuery;
		for (int i = 0; i < parameterValues.Length; i++)
		{
			command.Parameters.AddWithValue("@value" + i, parameterValues[i]);
		}
		dataReader = command.ExecuteReader();

		return dataReader;
	}
	
	
	// DDL
	public SqliteDataReader CreateTable(string tableName, string[] column, string[] columnType)
	{
		// Debug error
		if (column.Length != columnType.Length)
		{
			// The check runs before any SQL is built. An empty column array still throws
			// IndexOutOfRangeException at column[0].
			throw new SqliteException("column.Length != columnType.Length");
		}
	
		string query;
		// For example, ("character", {"cardID","boxID"}, {"int","int"}) gives "CREATE TABLE
		// character (cardID int, boxID int)".
		query = "CREATE TABLE " + tableName + " (" + column[0] + " " + columnType[0];
		for (int i = 1; i < column.Length; i++)
		{
			query += ", " + column[i] + " " + columnType[i];	
		}
		query += ")";
		UnityEngine.Debug.Log(query);

		return ExecuteQuery(query, tableName);
	}	


	//-------------------------------------------------
	// StoreTableExists
	// This function stores the table's name into the
	// tableCheck.txt file so that informatino can be 
	// checked without having to exexute queries unedcessarily.
	//------------------------------------------------
	public void StoreTableExists(string tableName)
	{
		FileIO fileIO = new FileIO();
		// The single-line WriteToFile opens a new StreamWriter, which overwrites the file, so
		// tableCheck.txt holds only the most recently stored name.
		fileIO.WriteToFile("tableCheck.txt", tableName);
		UnityEngine.Debug.Log("Table stored as created.");
	}

	//-------------------------------------------------
	// CheckTableExists
	// This function checks a given tableName is contained in tableCheck.txt.
	// This means that a whole table can exists, but extra memory is saved
	// by storing a list of tables created.
	//-------------------------------------------------
	public bool CheckTableExists(string tableName)
	{
		string[] storedTableName = new string[200];
		FileIO fileIO = new FileIO();
		// Slots past the last line read stay null and never equal a non-null tableName. A missing
		// file leaves result false, and the method returns false.
		bool result = fileIO.ReadFromFile("tableCheck.txt", ref storedTableName, 200);
		bool isTableFound = false;

		// If the file doesn't exist, return false
		if (result == false)
		{
			UnityEngine.Debug.Log("Error: Non-existant file or blank file.");
		} 
		else 
		{
			for (int i = 0; i < 200; i++)
			{
				if (string.Equals(tableName, storedTableName[i])) 
				{
					isTableFound = true;					
				}
			}
		}

		return isTableFound;
	}
	
	
	// DML
	public SqliteDataReader DeleteAll(string tableName)
	{
		string sql = "DELETE FROM " + tableName;
		return ExecuteQuery(sql);
	}
	
	
	// DQL
	public SqliteDataReader SelectAll(string tableName)
	{
		string sql = "SELECT * FROM " + tableName;
		return ExecuteQuery(sql);
	}
	
	/// <summary>
	/// For example, items {"COUNT(boxID)"} on "character" gives "SELECT COUNT(boxID) FROM
	/// character".
	/// </summary>
	public SqliteDataReader SelectFrom(string tableName, string[] items)
	{
		string sql = "SELECT " + items[0];
		for (int i = 1; i < items.Length; i++)
		{
			sql = sql + ", " + items[i];
		}
		sql = sql + " FROM " + tableName;
		return ExecuteQuery(sql);
	}
	
	
	public SqliteDataReader SelectFromWhere(string tableName, string[] items, string[] column, string[] operation, string[] values, bool numeric)
	{
		if(column.Length != operation.Length || operation.Length != values.Length)
		{
			throw new SqliteException("column.Length != operation.Length || operation.Length != values.Length");
		}
		UnityEngine.Debug.Log("In SelectfromWhere");
		string sql = "SELECT " + items[0];
		int i;
		for(i = 1; i < items.Length; i++)
		{
			sql = sql + ", " + items[i];
		}
		// Only the first condition is used, with no spaces, as in "boxID=@value0", and only
		// values[0] is bound.
		sql = sql + " FROM " + tableName + " WHERE " + column[0] + operation[0] + "@value0";
		
		UnityEngine.Debug.Log(sql);

		UnityEngine.Debug.Log("Out SelectFromWhere");
		return ExecuteParameterisedQuery(sql, new string[] { values[0] });
	}

	public SqliteDataReader SelectFromWhereAnd(string tableName, string[] items, string[] column, string[] operation, string[] values)
	{
		if (column.Length != operation.Length || operation.Length != values.Length)
		{
			throw new SqliteException("column.Length != operation.Length || operation.Length != values.Length");
		}
		
		string sql = "SELECT " + items[0];
	
		for (int i = 1; i < items.Length; i++)
		{
			sql = sql + ", " + items[i];
		}
		
		// For example, columns {boxID, cardID} with "=" give "WHERE boxID=@value0  AND
		// cardID=@value1 ", and values binds in the same order.
		sql = sql + " FROM " + tableName + " WHERE " + column[0] + operation[0] + "@value0 ";
		for (int i = 1; i < column.Length; i++) 
		{
			sql = sql + " AND " + column[i] + operation[i] + "@value" + i + " ";
		}
		

		return ExecuteParameterisedQuery(sql, values);
	}
	
	
	
	// DML
	public SqliteDataReader InsertInto(string tableName, string[] values)
	{
		// Values are pasted in verbatim as SQL literals, so callers must already quote strings.
		// CharacterSetManager does this by wrapping each value in single quotes and doubling inner
		// quotes.
		string sql = "INSERT INTO " + tableName + " VALUES (" + values[0];
		for (int i = 1; i < values.Length; i++)
		{
			sql = sql + ", " + values[i];
		}
		sql += ")";
		UnityEngine.Debug.Log(sql);
		return ExecuteQuery(sql);
	}
	
	public SqliteDataReader InsertIntoSpecific(string tableName, string[] columns, string[] values)
	{
		if (columns.Length != values.Length)
		{
			throw new SqliteException("columns.Length != values.Length");
		}
		
		// For example, ("character", {"cardID","front"}, {"3","'a'"}) gives "INSERT INTO
		// character(cardID, front) VALUES (3, 'a')".
		string sql = "INSERT INTO " + tableName + "(" + columns[0];
		
		for (int i = 1; i < columns.Length; i++)
		{
			sql = sql + ", " + columns[i];
		}
		
		sql = sql + ") VALUES (" + values[0];
		
		for (int i = 1; i < values.Length; i++)
		{
			sql = sql + ", " + values[i];
		}
		
		sql += ")";
		UnityEngine.Debug.Log(sql);
		
		return ExecuteQuery(sql);
	}

	public SqliteDataReader UpdateWhereOnce(string tableName, 
				string[] updtColumns, string[] updtOper, string updtFunction, 
				string[] condColumns, string[] condOpers, string[] condValues)
	{
		// updtFunction is the right-hand side for every SET column, and only the first condition
		// is applied. For example, boxID, "=", "3" with cardID, "=", "7" gives "UPDATE character
		// SET boxID=3 WHERE cardID = 7;".
		string sql = "UPDATE " + tableName +" SET "+ updtColumns[0] + updtOper[0] + updtFunction;
		int i;
		
		for (i = 1; i < updtColumns.Length; i++)
		{
			sql += ", "+ updtColumns[i];
			sql += " "+ updtOper[i];
			sql += " "+ updtFunction;
		}
		
		sql += " WHERE "+ condColumns[0]+ " "+ condOpers[0]+ " "+ condValues[0];
		sql += ";";
		UnityEngine.Debug.Log(sql);
		
		return ExecuteQuery(sql);
	}
	
	public SqliteDataReader Commit()
	{
		string sql = "COMMIT;";		
		
		return ExecuteQuery(sql);
	}
	
	public SqliteDataReader Rollback()
	{
		string sql = "ROLLBACK;";
		return ExecuteQuery(sql);
	}
}
