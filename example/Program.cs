// The start: loads the scene and runs the frames on the commands typed on standard input
// (wait S, tap X Y, key K, show), until the input ends.
using System;
using UnityEngine;

Scene.Load();
Engine.Run(Console.In);
