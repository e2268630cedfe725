/*
 * A MelonLoader mod that attaches a Harmony postfix to the game's Grid.Awake, so the postfix runs
 * after every grid wakes. For the grid it identifies as the bungalow's, it clones an existing tile
 * into each missing position of a fixed footprint, then parents, places and registers each clone.
 * It then empties the grid's coordinate-to-tile dictionary through reflection and calls
 * ProcessCoordinateDataPairs. Last, it deactivates the bungalow's Cabinets and Bench scene
 * objects. All logging goes through one static logger set during initialization.
 */
using System;
using UnityEngine;
using MelonLoader;
using HarmonyLib;
using Il2CppScheduleOne.Tiles;
using Grid = Il2CppScheduleOne.Tiles.Grid;

[assembly: MelonInfo(typeof(BungalowTilePatcher.Mod), "BungalowTilePatcher", "1.0.0", "Unknown")]

namespace BungalowTilePatcher
{
    public class Mod : MelonMod
    {
        /// <summary>
        /// Shared by the static postfix, which has no access to the instance's LoggerInstance.
        /// </summary>
        internal static MelonLogger.Instance Log;

        public override void OnInitializeMelon()
        {
            // Assigned before the patch is applied, so Log is set before Post_Awake can run.
            Log = LoggerInstance;
            Log.Msg("BungalowTilePatcher loaded");
            // Awake is searched with Public and NonPublic flags, whatever its visibility;
            // Post_Awake needs Static and NonPublic because it is private static.
            HarmonyInstance.Patch(
                typeof(Grid).GetMethod(
                    "Awake", System.Reflection.BindingFlags.Instance |
                            System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.NonPublic),
                postfix: new HarmonyMethod(typeof(Mod).GetMethod
                    ("Post_Awake", System.Reflection.BindingFlags.Static |
                                   System.Reflection.BindingFlags.NonPublic))
            );
        }

        // tile positions that make up the kitchen footprint
        private static readonly Vector2Int[] _KitchenFootprint = new[]
        {
            new Vector2Int(0, 0), new Vector2Int(1, 0), new Vector2Int(2, 0),
            new Vector2Int(3, 0), new Vector2Int(4, 0), new Vector2Int(5, 0),
            new Vector2Int(6, 0), new Vector2Int(7, 0),
            new Vector2Int(0, 1), new Vector2Int(1, 1), new Vector2Int(2, 1),
            new Vector2Int(3, 1), new Vector2Int(4, 1), new Vector2Int(5, 1),
            new Vector2Int(6, 1), new Vector2Int(7, 1),
            new Vector2Int(0, 2), new Vector2Int(1, 2),
            new Vector2Int(0, 3), new Vector2Int(1, 3),
            new Vector2Int(0, 4), new Vector2Int(1, 4)
        };

        /// <summary>
        /// Harmony fills __instance with the Grid whose Awake just ran, matching by parameter name.
        /// </summary>
        private static void Post_Awake(Grid __instance)
        {
            var DEBUG = false; // set to true to log every tile
            // Any exception is logged here rather than thrown into the game's Awake.
            try
            {
                if (!IsBungalowGrid(__instance))
                    return;

                if (DEBUG)
                    Log.Msg("  ↳ identified bungalow grid ✔");

                // The template cell (0,5) lies one row past the footprint's highest z of 4, so it
                // is never among the positions filled below.
                const int tmplX = 0;
                const int tmplZ = 5;

                Tile template = __instance.GetTile(new Coordinate(tmplX, tmplZ));
                if (template == null)
                {
                    Log.Error("  ✖ template (0,0) not found – aborting");
                    return;
                }

                if (DEBUG)
                    Log.Msg("  ↳ template acquired");

                foreach (Vector2Int pos in _KitchenFootprint)
                {
                    int x = pos.x;
                    int z = pos.y;

                    if (DEBUG)
                        Log.Msg($"  ↳ processing ({x},{z})");

                    // Occupied cells are skipped, so existing tiles are never duplicated or
                    // replaced.
                    if (__instance.GetTile(new Coordinate(x, z)) != null)
                    {
                        if (DEBUG)
                            Log.Msg("      • exists – skip");
                        continue;
                    }

                    if (DEBUG)
                        Log.Msg("      • instantiating GO");

                    // Parenting to the grid makes the local position below relative to it; for
                    // (3,1) the clone sits at (3 × GridSideLength, 0, GridSideLength).
                    GameObject cloneGO = UnityEngine.Object.Instantiate(
                        template.gameObject,
                        __instance.transform);
                    cloneGO.name = $"Grid [{x},{z}]";
                    cloneGO.transform.localPosition = new Vector3(
                        x * Grid.GridSideLength,
                        0f,
                        z * Grid.GridSideLength);

                    Tile cloneTile = cloneGO.GetComponent<Tile>();
                    // Each clone reuses the template's AvailableOffset and is initialized before
                    // it is registered with the grid.
                    cloneTile.InitializePropertyTile(x, z, template.AvailableOffset, __instance);
                    __instance.RegisterTile(cloneTile);
                    if (DEBUG)
                        Log.Msg($"      • registered tile ({x},{z}) ✔");
                }

                // stale dictionary fix
                var prop = typeof(Grid).GetProperty
                    ("_coordinateToTile", System.Reflection.BindingFlags.Instance |
                                        System.Reflection.BindingFlags.Public |
                                        System.Reflection.BindingFlags.NonPublic);
                var coordinateToTile = prop?.GetValue(__instance);
                // Clear is looked up on whatever object the property returns; if the property or
                // the method is missing, the null-conditional steps skip it without error.
                coordinateToTile?.GetType().GetMethod("Clear")?.Invoke(coordinateToTile, null);

                __instance.ProcessCoordinateDataPairs();

                Log.Msg("Bungalow injection finished – Awake complete ✔");
                
                // Reached only after a bungalow grid was processed without an exception.
                hideCabinetsAndBench();
            }
            catch (Exception ex)
            {
                Log.Error($"✖ exception in Post_Awake\n{ex}");
            }
        }

        private static void hideCabinetsAndBench()
        {
            // hide the cabinets and bench
            var cabinets = GameObject.Find("@Properties/Bungalow/bungalow/Cabinets");
            // Find returns null when the path does not resolve, so each object is disabled only if
            // found.
            var bench    = GameObject.Find("@Properties/Bungalow/bungalow/Bench");
            
            if (cabinets != null)
                cabinets.SetActive(false);
            if (bench != null)
                bench.SetActive(false);
        }
        
        // helper: room-chain + name check
        private static bool IsBungalowGrid(Grid g)
        {
            // Both tests must pass: the grid's name starts with "Grid (1)", and it or one of its
            // ancestors is named "Bungalow" in any letter case.
            if (!g.name.StartsWith("Grid (1)"))
                return false;

            for (var p = g.transform; p != null; p = p.parent)
                if (p.name.Equals("Bungalow", StringComparison.OrdinalIgnoreCase))
                    return true;

            return false;
        }
    }
}
