using System;
using System.Reflection;
using Il2CppScheduleOne.Tiles;
using MelonLoader;
using UnityEngine;

// as MelonLoader does: find the mod by its MelonInfo, create it and start it
var info = Assembly.Load("BungalowTilePatcher").GetCustomAttribute<MelonInfoAttribute>();
((MelonMod)Activator.CreateInstance(info.SystemType)).OnInitializeMelon();

// as the game does: load the bungalow, which wakes its grid
var grid = Grid.LoadProperty("Bungalow");
// Row 7 prints first; '#' marks a tile, '.' an empty cell.
for (var z = 7; z >= 0; z--)
{
    var row = "";
    for (var x = 0; x < 8; x++)
        row += grid.GetTile(new Coordinate(x, z)) == null ? '.' : '#';
    Console.WriteLine(row);
}
// Find skips inactive objects, so hidden furniture prints False.
foreach (var name in new[] { "Cabinets", "Bench" })
    Console.WriteLine($"{name} shown: {GameObject.Find("@Properties/Bungalow/bungalow/" + name) != null}");
