using System;
using UnityEngine;

// Starts the game as the engine would: the scene, then a tap a line from standard input.
public static class Program
{
	public static void Main ()
	{
		Scene.Load ();
		Scene.Print ();
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			Console.WriteLine ("> " + line);
			try
			{
				Scene.Tap (line);
			}
			catch (Exception e)
			{
				Console.WriteLine ("error: " + e.GetBaseException ().Message);
			}
			Scene.Print ();
		}
		Application.Quit ();
	}
}
