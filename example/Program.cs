// The start: plays the host's part. It loads the scene with CGame as its root, runs its first
// frame, then reads typed commands (see Host.Command) one a line until the input ends or the game quits.
using System;
using UnityEngine;

Player.Load<CGame>();
Player.Frame();
string line;
while (Player.Running && (line = Console.ReadLine()) != null)
    Host.Command(line);
