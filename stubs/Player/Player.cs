//--------------------------------------------------
// Player.cs
// Stands in for the Unity player: loads a scene's
// script, calls its Start once and its OnGUI every
// frame, prints what the frame drew and clicks the
// button whose number is typed.
//--------------------------------------------------
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	// One line of input is followed by a second of frames.
	private const int FRAMES_PER_LINE = 60;

	private static Dictionary<string, Type> scenes = new Dictionary<string, Type>
	{
		{ "Title", typeof(TitleGUI) },
		{ "MainMenu", typeof(MenuGUI) },
		{ "MatchMe", typeof(MatchMeGame) },
	};

	public static void Main()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });
		Console.SetError(new StreamWriter(Console.OpenStandardError(), new UTF8Encoding(false)) { AutoFlush = true });
		Run(Console.In, Console.Out);
	}

	//--------------------------------------------------
	// Run
	// Plays from the title scene until Application.Quit
	// or the end of input.
	//--------------------------------------------------
	public static void Run(TextReader input, TextWriter output)
	{
		Application.levelAsked = "Title";
		Application.quitAsked = false;
		string scene = null;
		MonoBehaviour script = null;
		string shown = null;
		int buttonToClick = 0;

		while (true)
		{
			for (int frame = 0; frame < FRAMES_PER_LINE; frame++)
			{
				// A level asked for in a frame is loaded before the next one.
				if (Application.levelAsked != null)
				{
					scene = Application.levelAsked;
					Application.levelAsked = null;
					script = (MonoBehaviour) Activator.CreateInstance(scenes[scene]);
					Call(script, "Start");
				}
				GUI.BeginFrame(frame == 0 ? buttonToClick : 0);
				Call(script, "OnGUI");
				if (Application.quitAsked)
				{
					return;
				}
			}

			string screen = "== " + scene + " ==" + Environment.NewLine + string.Join(Environment.NewLine, GUI.drawn);
			if (screen != shown)
			{
				output.WriteLine(screen);
				shown = screen;
			}

			string line = input.ReadLine();
			if (line == null)
			{
				return;
			}
			// Anything but a button's number clicks nothing.
			int.TryParse(line, out buttonToClick);
		}
	}

	// An exception in a script is logged, and play goes on.
	private static void Call(MonoBehaviour script, string method)
	{
		try
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(script, null);
		}
		catch (TargetInvocationException e)
		{
			Console.Error.WriteLine(e.InnerException);
		}
	}
}
