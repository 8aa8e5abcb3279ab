/*
 * Tests the game's scripts against the stub engine and a SQLite file: Database operations, Card
 * selection limits, importing a character set into box 0, Match-Me rounds and the Player loop. The
 * constructor deletes the database, table-check file and character set file, so state is rebuilt
 * in each test by writing a character set and importing it. Scripts' Start and OnGUI are invoked
 * through reflection, and a frame is simulated by calling GUI.BeginFrame before reading GUI.drawn.
 */
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

// FileIO and Database work in the current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	private static string[] characterColumns = { "cardID", "boxID", "front", "back" };

	/// <summary>
	/// xUnit builds a new instance for each test, so these deletions run before every test;
	/// File.Delete does nothing when the file is missing.
	/// </summary>
	public GameTests()
	{
		File.Delete("character.db");
		File.Delete("tableCheck.txt");
		File.Delete("japan001.chset");
	}

	/// <summary>
	/// Unlike Player.Call, no exception is caught here, so a failing script method fails the test
	/// as a TargetInvocationException.
	/// </summary>
	private static void Call(object script, string method)
	{
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
	}

	// Imports 25 cards whose front and back are f0/b0 to f24/b24.
	private static void ImportCards()
	{
		// Entries alternate front and back, so entry 2i is "f"+i and entry 2i+1 is "b"+i; for
		// example, i=3 fills entries 6 and 7 with f3 and b3.
		string[] lines = new string[50];
		for (int i = 0; i < 25; i++)
		{
			lines[i * 2] = "f" + i;
			lines[i * 2 + 1] = "b" + i;
		}
		new FileIO().WriteToFile("japan001.chset", lines, 50);
		new CharacterSetManager().ImportCharacterSet();
	}

	private static MatchMeGame StartMatchMe()
	{
		MatchMeGame game = new MatchMeGame();
		Call(game, "Start");
		return game;
	}

	private static int CountInBox(int boxID)
	{
		Database database = new Database("character.db");
		// Counts the cards whose boxID equals the argument, read from the single row the query
		// returns.
		SqliteDataReader count = database.SelectFromWhere("character", new[] { "COUNT(cardID)" }, new[] { "boxID" }, new[] { "=" }, new[] { boxID.ToString() }, true);
		count.Read();
		int result = count.GetInt32(0);
		database.CloseConnection();
		return result;
	}

	[Fact]
	public void DatabaseRecordsTableInsertsSelectsAndUpdates()
	{
		Database database = new Database("character.db");
		Assert.False(database.CheckTableExists("character"));
		database.CreateTable("character", characterColumns, new[] { "int", "int", "nvarchar(5)", "varchar(50)" }).Close();
		Assert.True(database.CheckTableExists("character"));

		database.InsertIntoSpecific("character", characterColumns, new[] { "7", "0", "'あ'", "'a'" }).Close();
		// The select that follows matches on both cardID 7 and boxID 2, so it finds the row only
		// if this update took effect.
		database.UpdateWhereOnce("character", new[] { "boxID" }, new[] { "=" }, "2", new[] { "cardID" }, new[] { "=" }, new[] { "7" }).Close();
		SqliteDataReader row = database.SelectFromWhereAnd("character", new[] { "front", "back" }, new[] { "cardID", "boxID" }, new[] { "=", "=" }, new[] { "7", "2" });
		Assert.True(row.Read());
		Assert.Equal("あ", row.GetString(0));
		Assert.Equal("a", row.GetString(1));

		// Giving one value for four columns makes SQLite reject the insert.
		Assert.Throws<SqliteException>(() => database.InsertIntoSpecific("character", characterColumns, new[] { "8" }));
		database.CloseConnection();
	}

	[Fact]
	public void CardSidesSelectedStayWithinZeroToTwo()
	{
		Card card = new Card();
		FieldInfo sidesSelected = typeof(Card).GetField("sidesSelected", BindingFlags.Instance | BindingFlags.NonPublic);
		// Three selects leave the count at its cap of 2, and the three unselects below leave it at
		// its floor of 0.
		card.setSelected();
		card.setSelected();
		card.setSelected();
		Assert.Equal(2, sidesSelected.GetValue(card));
		Assert.True(card.GetSelected());

		card.setUnselected();
		Assert.False(card.GetSelected());
		card.setUnselected();
		card.setUnselected();
		Assert.Equal(0, sidesSelected.GetValue(card));
	}

	[Fact]
	public void PlayerGoesFromTitleToMenuAndMatchMeAndImportsAtSecondClick()
	{
		StringWriter screen = new StringWriter();
		// The menu's button 6 shows Sure? but imports nothing, so no table-check file exists until
		// Sure? is clicked.
		Player.Run(new StringReader("1\n6\n"), screen);
		Assert.Contains("[6] Sure?", screen.ToString());
		Assert.False(File.Exists("tableCheck.txt"));

		// Start, Character Import, Sure?, Match-Me!, Quit, Exit.
		StringReader input = new StringReader("1\n6\n6\n2\n13\n1\nafter exit\n");
		screen = new StringWriter();
		Player.Run(input, screen);
		Assert.True(File.Exists("tableCheck.txt"));
		Assert.Equal(100, CountInBox(0));
		string shown = screen.ToString();
		Assert.True(shown.IndexOf("== MatchMe ==") > 0);
		Assert.True(shown.LastIndexOf("== MainMenu ==") > shown.IndexOf("== MatchMe =="));
		// The Exit click quits within its frames, before the final input line is read, so that
		// line stays in the reader.
		Assert.Equal("after exit", input.ReadLine());
	}

	[Fact]
	public void ImportPairsFrontsAndBacksInBoxZero()
	{
		new FileIO().WriteToFile("japan001.chset", new[] { "あ", "a", "'", "it's" }, 4);
		new CharacterSetManager().ImportCharacterSet();

		Database database = new Database("character.db");
		SqliteDataReader rows = database.SelectFromWhere("character", new[] { "cardID", "boxID", "front", "back" }, new[] { "cardID" }, new[] { "<" }, new[] { "2" }, true);
		Assert.True(rows.Read());
		Assert.Equal(new object[] { 0, 0, "あ", "a" }, new object[] { rows.GetInt32(0), rows.GetInt32(1), rows.GetString(2), rows.GetString(3) });
		Assert.True(rows.Read());
		Assert.Equal(new object[] { 1, 0, "'", "it's" }, new object[] { rows.GetInt32(0), rows.GetInt32(1), rows.GetString(2), rows.GetString(3) });
		database.CloseConnection();
	}

	[Fact]
	public void MatchedRoundMovesHandToBoxOneAndNextDealTakesBoxZeroFirst()
	{
		ImportCards();
		MatchMeGame game = StartMatchMe();
		for (int i = 0; i < 5; i++)
		{
			game.SelectCards(i, 1);
			game.SelectCards(i, 2);
			Assert.True(game.CheckMatch());
		}
		GUI.BeginFrame(0);
		Call(game, "OnGUI");
		Assert.Contains("Congratulations! Round complete!", GUI.drawn);
		Assert.Equal(5, CountInBox(1));

		Card[] deck = new Card[25];
		for (int i = 0; i < 25; i++)
		{
			deck[i] = new Card();
		}
		new DeckManager().NewRetrieveCardData(ref deck, 25);
		for (int i = 0; i < 25; i++)
		{
			// Cards 5 to 24 are still in box 0 and come first, then the box-1 cards 0 to 4, so
			// deck[i] holds ID (i+5)%25 and deck[20] holds card 0.
			Assert.Equal((i + 5) % 25, deck[i].GetCardID());
		}
		Assert.Equal(1, deck[20].GetBoxID());
		Assert.Equal("b0", deck[20].GetBack());
	}

	[Fact]
	public void WrongPairIsNotMatched()
	{
		ImportCards();
		MatchMeGame game = StartMatchMe();
		game.SelectCards(0, 1);
		game.SelectCards(1, 2);
		Assert.False(game.CheckMatch());
		GUI.BeginFrame(0);
		Call(game, "OnGUI");
		// Buttons are numbered in draw order: five fronts f0 to f4, then the backs, so the seventh
		// entry is b1.
		Assert.Equal("[1] f0", GUI.drawn[0]);
		Assert.Equal("[7] b1", GUI.drawn[6]);
	}
}
