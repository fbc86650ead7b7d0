// Starts the game as the engine would, then reads lines: each names a visible object to tap.
using System;

Host.Start();
Console.Write(Host.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
	Console.Write(Host.Line(line.Trim()));
}
