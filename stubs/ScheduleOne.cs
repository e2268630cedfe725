// Stand-in for the game Schedule I, which cannot be had here: a property's tile grid and its loading, only the members that are called.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Il2CppScheduleOne.Tiles
{
    public record Coordinate(int x, int y);

    public class Tile : MonoBehaviour
    {
        public int x;
        public int y;
        public float AvailableOffset;
        public Grid OwnerGrid;

        public void InitializePropertyTile(int x, int y, float availableOffset, Grid grid)
        {
            this.x = x;
            this.y = y;
            AvailableOffset = availableOffset;
            OwnerGrid = grid;
        }
    }

    public class Grid : MonoBehaviour
    {
        public const float GridSideLength = 0.5f;
        public List<Tile> Tiles = new();
        private Dictionary<Coordinate, Tile> _coordinateToTile { get; } = new();

        private void Awake() => ProcessCoordinateDataPairs();

        public void RegisterTile(Tile tile) => Tiles.Add(tile);

        public void ProcessCoordinateDataPairs()
        {
            foreach (var tile in Tiles)
                _coordinateToTile.Add(new Coordinate(tile.x, tile.y), tile);
        }

        public Tile GetTile(Coordinate coordinate) => _coordinateToTile.GetValueOrDefault(coordinate);

        // the game's loading of a property: its kitchen furniture and its grid, floored from firstRow to row 7
        public static Grid LoadProperty(string property, string name = "Grid (1)", int firstRow = 5)
        {
            GameObject.scene.Clear();
            var building = new GameObject(property, new GameObject("@Properties").transform).transform;
            var model = new GameObject(property.ToLower(), building).transform;
            new GameObject("Cabinets", model);
            new GameObject("Bench", model);
            var grid = new GameObject(name, building).AddComponent<Grid>();
            for (var z = firstRow; z <= 7; z++)
                for (var x = 0; x < 8; x++)
                {
                    var tile = new GameObject($"Grid [{x},{z}]", grid.transform).AddComponent<Tile>();
                    tile.InitializePropertyTile(x, z, 1.5f, grid);
                    grid.RegisterTile(tile);
                }
            // Unity wakes each component when its scene loads
            typeof(Grid).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, null);
            return grid;
        }
    }
}
