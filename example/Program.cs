// The game's start: builds the scene, runs the first frame, then takes one command a line.
using UnityEngine;

Scene.Build();
Engine.Frame(0);
string line;
while ((line = System.Console.ReadLine()) != null && Host.Execute(line))
{
}
