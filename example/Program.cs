// Starts the game as a player would: the Title scene, then one command a line from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.sceneBuilder = Host.Load;
Screen.width = 720;
Screen.height = 1280;
SceneManager.LoadScene("Title");
Engine.Run(1);
Console.WriteLine("commands: start rank otherapp tweet sound banner | tap, cake N, fairy, pause, return, title, yes, no, retry | wait S, show, quit");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length > 0 && !Host.Command(words[0], words.Length > 1 ? words[1] : null))
		Console.WriteLine("unknown command: " + line);
}
