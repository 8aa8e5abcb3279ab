//--------------------------------------------------
// UnityEngine.cs
// Stands in for Unity's engine: only the members the
// game's scripts call. Nothing is rendered. GUI keeps
// what one frame drew, and Application records what
// was asked, for the player in stubs/Player.
//--------------------------------------------------
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour
	{
	}

	public class GUISkin
	{
	}

	// Nothing is drawn, so a Rect keeps no position.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}

		public void Set(float x, float y, float width, float height)
		{
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources
	{
		// There are no assets: a missing resource is null, as in Unity.
		public static object Load(string path)
		{
			return null;
		}
	}

	public static class Application
	{
		public static string levelAsked;
		public static bool quitAsked;

		public static void LoadLevel(string name)
		{
			levelAsked = name;
		}

		public static void Quit()
		{
			quitAsked = true;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		// What the last frame drew, in draw order: box texts, and buttons numbered from 1.
		public static List<string> drawn = new List<string>();
		private static int buttonCount;
		private static int buttonClicked;

		// Starts a frame in which the button numbered buttonToClick is clicked (0: none).
		public static void BeginFrame(int buttonToClick)
		{
			drawn.Clear();
			buttonCount = 0;
			buttonClicked = buttonToClick;
		}

		public static bool Button(Rect position, string text)
		{
			buttonCount++;
			drawn.Add("[" + buttonCount + "] " + text);
			return buttonCount == buttonClicked;
		}

		public static void Box(Rect position, string text)
		{
			drawn.Add(text);
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}
	}
}
