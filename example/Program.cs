using System;
using System.Linq;
using UnityEngine;

// dotnet run --project example [CheckList] [offline]: plays the game from typed commands (see README).
if (args.Contains("offline")) Application.internetReachability = NetworkReachability.NotReachable;
Host.Start(args.Contains("CheckList"));
string line;
while ((line = Console.ReadLine()) != null) Host.Execute(line);
PlayerLoop.Quit();
