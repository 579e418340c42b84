// The start: plays Unity's part for the game's scripts. It loads the menu, then runs frames from
// the commands typed on standard input (see README.md) until input ends or the game quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.RegisterScenes();
SceneManager.LoadScene("Start");
Engine.Frame();
Engine.Frame();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
    Host.Execute(line);
