using System;
using System.Linq;
using UnityEngine;

// The host: builds the scenes, starts the title screen and reads the player's commands until the
// end of input or until the game quits. --android makes the platform Android.
if (args.Contains("--android")) Application.platform = RuntimePlatform.Android;
Scenes.Register();
Engine.Load("StartScreen");
var host = new Host(Console.Out);
for (string line; (line = Console.ReadLine()) != null && host.Run(line);) { }
