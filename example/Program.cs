// The player: `dotnet run --project example` plays Activation, `-- SCENE` plays that scene directly;
// then one command a line on standard input (see README.md).
using System;
using UnityEngine;

Scenes.Register();
Player.Main(args.Length > 0 ? args[0] : "Activation", Console.In);
