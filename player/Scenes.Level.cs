// Part of the scene table (Scenes.cs): the Level scene.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
        Camera();
    }
}
