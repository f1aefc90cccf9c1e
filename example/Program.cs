using System;
using System.Linq;
using UnityEngine;

// dotnet run --project example [CheckList]: plays the game from typed commands (see README).
Host.Start(args.Contains("CheckList"));
string line;
while ((line = Console.ReadLine()) != null) Host.Execute(line);
PlayerLoop.Quit();
