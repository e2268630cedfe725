/*
 * Sends console output to one shared buffer and starts the mod once, then each test loads a
 * property through the game's loader and checks its grid tiles and furniture.
 */
using System;
using System.IO;
using Il2CppScheduleOne.Tiles;
using UnityEngine;
using Xunit;

public class ModTests
{
    private static readonly StringWriter Output = new();

    static ModTests()
    {
        Console.SetOut(Output);
        new BungalowTilePatcher.Mod().OnInitializeMelon();
    }

    [Fact]
    public void BungalowKitchenBecomesFloorAndItsFurnitureIsHidden()
    {
        var grid = Grid.LoadProperty("Bungalow", firstRow: 4);

        // Rows 4 to 7 give 8 * 4 = 32 tiles from the loader, and the mod is expected to add the
        // other 20, for 52 in all.
        Assert.Equal(8 * 4 + 20, grid.Tiles.Count);
        var tile = grid.GetTile(new Coordinate(1, 3));
        Assert.Equal("Grid [1,3]", tile.name);
        Assert.Same(grid.transform, tile.transform.parent);
        // The coordinate times GridSideLength 0.5: x 1 gives 0.5, and y 3 gives 1.5 on the z axis.
        Assert.Equal(new Vector3(0.5f, 0f, 1.5f), tile.transform.localPosition);
        Assert.Equal((1, 3, 1.5f, grid), (tile.x, tile.y, tile.AvailableOffset, tile.OwnerGrid));
        Assert.Null(grid.GetTile(new Coordinate(2, 2)));
        Assert.Null(GameObject.Find("@Properties/Bungalow/bungalow/Cabinets"));
        Assert.Null(GameObject.Find("@Properties/Bungalow/bungalow/Bench"));
    }

    [Theory]
    [InlineData("Bungalow", "Grid (2)")]
    [InlineData("Barn", "Grid (1)")]
    public void OtherGridsAreLeftAlone(string property, string name)
    {
        Assert.Equal(8 * 3, Grid.LoadProperty(property, name).Tiles.Count);
        Assert.NotNull(GameObject.Find($"@Properties/{property}/{property.ToLower()}/Cabinets"));
    }

    [Fact]
    public void MissingTemplateLogsAnErrorAndAddsNothing()
    {
        // firstRow 6 leaves rows 6 and 7, so 16 tiles, and the count must stay 16 while the error
        // is logged.
        Assert.Equal(8 * 2, Grid.LoadProperty("Bungalow", firstRow: 6).Tiles.Count);
        Assert.Contains("template (0,0) not found", Output.ToString());
    }
}
