// Does Unity's part for the scene's one object: adds CNBLaunch (Awake), runs frames (Start, then
// Update), prints what is on screen and quits.
using System;
using CNBView;
using UnityEngine;

new GameObject("CNBLaunch").AddComponent<CNBLaunch>();
PlayerLoop.Run(3);
Console.WriteLine(PlayerLoop.Dump());
PlayerLoop.Quit();
