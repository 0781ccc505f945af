/*
 * Checks how Shared keeps its car and power-up lists in PlayerPrefs: the first-run defaults, round
 * trips through each Store method into a fresh instance, and the refusal of stored data of another
 * type. Started builds a Shared by calling every load step with color slot "2", so each test sees
 * loaded lists before it changes or reads them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class SharedTests : Fresh
{
    static Shared Started()
    {
        // Each load method fills its list from PlayerPrefs, or on first run from defaults that are
        // then saved. The color key carries the "2" slot, which gives "carColor8152".
        Shared shared = new GameObject("Shared").AddComponent<Shared>();
        shared.LoadData();
        shared.loadCarColor("2");
        shared.LoadCarVelocity();
        shared.LoadCarHandling();
        shared.LoadCarBraking();
        return shared;
    }

    [Fact]
    public void FirstRunGivesEachListItsFirstValuesAndSavesThem()
    {
        Shared shared = Started();
        List<Dictionary<string, List<string>>> powerUps = shared.loadPowerUps(new List<Dictionary<string, List<string>>>());

        Assert.Equal(new[] { "0", "2500", "5000", "10000", "15000", "20000", "30000" }, shared.carLocked);
        Assert.Equal(new[] { "0", "0", "0", "0", "1000", "1000", "2000", "2000" }, shared.carColor);
        Assert.Equal(new[] { "0.825", "0.825", "0.935", "0.935", "1.045", "1.045", "1.145" }, shared.carVelocity);
        Assert.Equal(Enumerable.Repeat("9.9", 7), shared.carHandling);
        Assert.Equal(Enumerable.Repeat("0.01", 7), shared.carBraking);
        Assert.Equal(7, powerUps.Count);
        Assert.Equal(new[] { "1000", "2000", "3000" }, powerUps[6]["powerup3"]);
        // Every list is written on its first load, so each key ending in 815 exists without any
        // Store call.
        foreach (string key in new[] { "carlocked815", "carColor8152", "carvelocity815", "carhandling815", "carbraking815", "carPowerUps815" })
            Assert.True(PlayerPrefs.HasKey(key), key);
    }

    [Fact]
    public void AfterARestartTheSavedValuesComeBackChangedOnesIncluded()
    {
        // Each list is changed and stored with its own Store method. A new instance loading from
        // the same preferences must return all six changes, and carLocked must still hold seven
        // entries.
        Shared before = Started();
        before.carLocked[3] = "0";
        before.StoreData();
        before.carColor[5] = "0";
        before.storeCarColor("2");
        before.carVelocity[2] = "0.985";
        before.StoreCarVelocity();
        before.carHandling[1] = "10.9";
        before.StoreCarHandling();
        before.carBraking[6] = "0.0115";
        before.StoreCarBraking();
        List<Dictionary<string, List<string>>> powerUps = before.loadPowerUps(new List<Dictionary<string, List<string>>>());
        // Only the first price of the fifth car's powerup2 is changed, so its other two prices
        // stay 2000 and 3000.
        powerUps[4]["powerup2"][0] = "0";
        before.storePowerUps(powerUps);

        Shared after = Started();
        List<Dictionary<string, List<string>>> restored = after.loadPowerUps(new List<Dictionary<string, List<string>>>());

        Assert.Equal(new[] { "0", "2500", "5000", "0", "15000", "20000", "30000" }, after.carLocked);
        Assert.Equal("0", after.carColor[5]);
        Assert.Equal("0.985", after.carVelocity[2]);
        Assert.Equal("10.9", after.carHandling[1]);
        Assert.Equal("0.0115", after.carBraking[6]);
        Assert.Equal(new[] { "0", "2000", "3000" }, restored[4]["powerup2"]);
        Assert.Equal(7, after.carLocked.Count);
    }

    [Fact]
    public void StoredDataNamingAnotherTypeIsRefused()
    {
        // A BinaryFormatter payload of a Dictionary<string,string> is placed under the
        // carlocked815 key. LoadData must throw SerializationException for it instead of loading
        // it.
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        var stream = new System.IO.MemoryStream();
        formatter.Serialize(stream, new Dictionary<string, string> { { "car", "0" } });
        PlayerPrefs.SetString("carlocked815", System.Convert.ToBase64String(stream.ToArray()));

        Shared shared = new GameObject("Shared").AddComponent<Shared>();

        Assert.Throws<SerializationException>(() => shared.LoadData());
    }
}
