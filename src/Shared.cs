/*
 * Keeps the game's saved player state on one lazily created component and moves it to and from
 * PlayerPrefs. Flags and the currency go straight through single PlayerPrefs keys. The per-car
 * string lists (carLocked, carColor, carVelocity, carHandling, carBraking and the power-up lists)
 * are serialized with BinaryFormatter, Base64-encoded and stored as strings. Each load method
 * reads a saved string back through SavedListBinder, or, when nothing is stored, builds defaults
 * and saves them at once so the next load finds data. The unlock methods overwrite those saved
 * entries, and unlockCars works on whatever carColor and carLocked hold when it runs, so those
 * lists must be loaded first.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Unity component that holds the state in public fields, so other scripts read and change it
/// through Instance and then call the matching Store method to persist it.
/// </summary>
public class Shared : MonoBehaviour 
{
	/// <summary>
	/// Backing field for Instance; it is filled only by the Instance getter, on first access.
	/// </summary>
	private static Shared instance = null;
	
	/// <summary>
	/// Loaded and saved only by LoadScore and SaveScore under the "dollar" key; changes made
	/// between those calls live only in memory.
	/// </summary>
	public float currency;
	public bool isFBLogIn;
	public bool isCarCam = false;
    public int Steeringmode;
    public int mode;
    /// <summary>
    /// Per-car entries kept as strings, one per car index; the default load and unlockCars both
    /// treat index i as car i, and callers parse the values they need.
    /// </summary>
    public List<string> carLocked = new List<string>();
    /// <summary>
    /// Holds the colour prices of one car only, the car most recently passed to loadCarColor, so it
    /// must be reloaded when the current car changes.
    /// </summary>
    public List<string> carColor = new List<string>();
    public string env = "01";
    public List<string> carVelocity = new List<string>();
    public List<string> carHandling = new List<string>();
    public List<string> carBraking = new List<string>();


    /// <summary>
    /// Writes the flag as an int; isRemoveAdsDone reads it back, and any non-zero value can be
    /// stored.
    /// </summary>
    public void removeAdsDone(int isUnlock)
    {
        PlayerPrefs.SetInt("removeAds815", isUnlock);
    }

    /// <summary>
    /// GetInt without a default returns 0 for a missing key, so a fresh install reads as 0 here.
    /// </summary>
    public int isRemoveAdsDone()
    {
       return PlayerPrefs.GetInt("removeAds815") ;
    }

    /// <summary>
    /// Same pattern as removeAdsDone, but under its own key; unlockAll does not touch this flag.
    /// </summary>
    public void unlockDone(int isUnlock)
    {
        PlayerPrefs.SetInt("unlockAll815", isUnlock);
    }

    /// <summary>
    /// Returns 0 until unlockDone has stored a value.
    /// </summary>
    public int isUnlockDone()
    {
        return PlayerPrefs.GetInt("unlockAll815", 0);
    }

    /// <summary>
    /// Lazy accessor that creates a GameObject named "Shared" with this component on first use and
    /// returns the same component on later calls.
    /// </summary>
    public static Shared Instance 
	{ 
		get 
		{ 
			// The ?? assigns instance in the same expression, so the GameObject is created only
			// when instance is still null.
			return instance ?? (instance = new GameObject("Shared").AddComponent<Shared>());
		} 
	}

    /// <summary>
    /// Stored through the PlayerPrefsX helper under its own key; isMultiplier reads the same key.
    /// </summary>
    public void setMultiplier(bool multiplier)
    {
        PlayerPrefsX.SetBool("multipler815", multiplier);
    }
    /// <summary>
    /// Reads false when the key has never been written.
    /// </summary>
    public bool isMultiplier()
    {
        return PlayerPrefsX.GetBool("multipler815", false);
    }

    // LOAD
    public void LoadScore()
    {
        // A missing "dollar" key yields 999, so a first run starts with 999 currency until
        // SaveScore writes a real value.
        currency = PlayerPrefs.GetFloat("dollar", 999);
    }

    // SAVE
    public void SaveScore()
    {
        // Persists only the in-memory value; LoadScore must have run first, or a value of 0 set by
        // default on the field is saved.
        PlayerPrefs.SetFloat("dollar", currency);
    }

    /// <summary>
    /// Fills carBraking from the "carbraking815" key, or, on first run, with seven default entries
    /// that are saved immediately.
    /// </summary>
    public void LoadCarBraking()
    {
        // Every path in this class sets this variable before a BinaryFormatter is used, so no
        // method relies on another having set it earlier.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        // A null default lets IsNullOrEmpty cover both a missing key and an empty stored string
        // with one test.
        string savedGame = PlayerPrefs.GetString("carbraking815", null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The binder limits which types Deserialize may resolve to strings and generic lists;
            // anything else makes Deserialize throw a SerializationException.
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            // Replaces the field with a new list object, so references to the old carBraking list
            // held elsewhere no longer see updates.
            carBraking = (List<string>)bf.Deserialize(ms);
        }
        else
        {
            // The defaults are appended to the current list rather than to a new one, so this
            // branch yields exactly seven entries only when carBraking starts empty.
            carBraking.Add("0.01");
            carBraking.Add("0.01");
            carBraking.Add("0.01");
            carBraking.Add("0.01");
            carBraking.Add("0.01");
            carBraking.Add("0.01");
            carBraking.Add("0.01");

            // Saving the defaults here means the next LoadCarBraking takes the deserialize branch
            // and returns these seven values.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, carBraking);

            // And then save...
            PlayerPrefs.SetString("carbraking815", System.Convert.ToBase64String(ms.GetBuffer()));
        }
    }

   /// <summary>
   /// Writes whatever carBraking holds now, including changes made by other scripts, to the same
   /// key LoadCarBraking reads.
   /// </summary>
   public  void StoreCarBraking()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carBraking);

        // And then save...
        PlayerPrefs.SetString("carbraking815", System.Convert.ToBase64String(ms.GetBuffer()));
    }


    /// <summary>
    /// Same load-or-default flow as LoadCarBraking, applied to carHandling under "carhandling815".
    /// </summary>
    public void LoadCarHandling()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        string savedGame = PlayerPrefs.GetString("carhandling815", null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            carHandling = (List<string>)bf.Deserialize(ms);
        }
        else
        {
            // Seven equal defaults of 9.9; unlockSpeedHandlingBrake later raises each of them to
            // 11.9.
            carHandling.Add("9.9");
            carHandling.Add("9.9");
            carHandling.Add("9.9");
            carHandling.Add("9.9");
            carHandling.Add("9.9");
            carHandling.Add("9.9");
            carHandling.Add("9.9");

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, carHandling);

            // And then save...
            PlayerPrefs.SetString("carhandling815", System.Convert.ToBase64String(ms.GetBuffer()));
        }
    }

    /// <summary>
    /// Persists the current carHandling list so LoadCarHandling returns it on the next run.
    /// </summary>
    public void StoreCarHandling()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carHandling);

        // And then save...
        PlayerPrefs.SetString("carhandling815", System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Same load-or-default flow, for carVelocity under "carvelocity815".
    /// </summary>
    public void LoadCarVelocity()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        string savedGame = PlayerPrefs.GetString("carvelocity815", null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            carVelocity = (List<string>)bf.Deserialize(ms);
        }
        else
        {
            // Defaults rise in pairs by 0.11 (0.825, 0.935, 1.045) and the last car adds 0.1 more,
            // giving 1.145; unlockSpeedHandlingBrake adds 0.15 to each value.
            carVelocity.Add("0.825");
            carVelocity.Add("0.825");
            carVelocity.Add("0.935");
            carVelocity.Add("0.935");
            carVelocity.Add("1.045");
            carVelocity.Add("1.045");
            carVelocity.Add("1.145");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, carVelocity);

            // And then save...
            PlayerPrefs.SetString("carvelocity815", System.Convert.ToBase64String(ms.GetBuffer()));
        }
    }

    /// <summary>
    /// Persists the current carVelocity list under the key LoadCarVelocity reads.
    /// </summary>
    public void StoreCarVelocity()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carVelocity);

        // And then save...
        PlayerPrefs.SetString("carvelocity815", System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /*********************************************Store and retrive locked state of cars**********************************/
    public void LoadData()
    {
        // Loads carLocked from "carlocked815", or creates and saves the seven defaults below when
        // nothing is stored.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        string savedGame = PlayerPrefs.GetString("carlocked815", null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            carLocked = (List<string>)bf.Deserialize(ms);
        }
        else
        {
            // The first car starts at "0" and the others at rising amounts; unlockCars later sets
            // every entry to "0", the same value the first car has from the start.
            carLocked.Add("0");
            carLocked.Add("2500");
            carLocked.Add("5000");
            carLocked.Add("10000");
            carLocked.Add("15000");
            carLocked.Add("20000");
            carLocked.Add("30000");

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, carLocked);

            // And then save...
            PlayerPrefs.SetString("carlocked815", System.Convert.ToBase64String(ms.GetBuffer()));
        }
    }

    /// <summary>
    /// Persists the current carLocked list; unlockCars writes the same key directly.
    /// </summary>
    public void StoreData()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carLocked);

        // And then save...
        PlayerPrefs.SetString("carlocked815", System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /*********************************************Store and retrive locked state of cars**********************************/

    /*********************************************Store and retrive color state of cars**********************************/
    public void loadCarColor(string CurrentCar)
    {
        // The key is the prefix plus the caller's car string, so each car keeps its own list;
        // unlockCars writes keys ending "1" to "7", and these match only when callers pass car
        // numbers in that 1-based form.
        string savedGame = PlayerPrefs.GetString("carColor815" + CurrentCar, null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            // A stored list is used as saved, even if its length differs from the eight defaults
            // below.
            carColor = (List<string>)bf.Deserialize(ms);
        }
        else
        {
            // Eight colour prices per car. The first four are free and the rest cost 1000 or 2000.
            // The list still holds the previous car's colours, so it starts afresh.
            carColor = new List<string>();
            carColor.Add("0");
            carColor.Add("0");
            carColor.Add("0");
            carColor.Add("0");
            carColor.Add("1000");
            carColor.Add("1000");
            carColor.Add("2000");
            carColor.Add("2000");

            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, carColor);

            // And then save...
            PlayerPrefs.SetString("carColor815" + CurrentCar, System.Convert.ToBase64String(ms.GetBuffer()));
        }
    }

    /// <summary>
    /// Saves carColor under the given car's key; passing a different car string than the one loaded
    /// copies one car's colours to another.
    /// </summary>
    public void storeCarColor(string CurrentCar)
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carColor);

        // And then save...
        PlayerPrefs.SetString("carColor815" + CurrentCar, System.Convert.ToBase64String(ms.GetBuffer()));
    }
    /*********************************************Store and retrive color state of cars**********************************/

    /**************************************Store and retrive powerup state for individual cars**************************/
    public void storePowerUps(List<Dictionary<string, List<string>>> carsStructure)
    {
        // Flattens the seven per-car dictionaries into a list of lists in the fixed order
        // powerup1, powerup2, powerup3, because only plain string lists are saved and the binder
        // accepts only those on load.
        List<List<List<string>>> powerups = new List<List<List<string>>>();

        List<List<string>> tempCarsStructure0 = new List<List<string>>();
        List<List<string>> tempCarsStructure1 = new List<List<string>>();
        List<List<string>> tempCarsStructure2 = new List<List<string>>();

        List<List<string>> tempCarsStructure3 = new List<List<string>>();
        List<List<string>> tempCarsStructure4 = new List<List<string>>();
        List<List<string>> tempCarsStructure5 = new List<List<string>>();

        List<List<string>> tempCarsStructure6 = new List<List<string>>();

        // Indexes 0 to 6 and the three keys must exist; fewer than seven cars throws
        // ArgumentOutOfRangeException and a missing key throws KeyNotFoundException before
        // anything is saved.
        tempCarsStructure0.Add((List<string>)carsStructure[0]["powerup1"]);
        tempCarsStructure0.Add((List<string>)carsStructure[0]["powerup2"]);
        tempCarsStructure0.Add((List<string>)carsStructure[0]["powerup3"]);

        tempCarsStructure1.Add((List<string>)carsStructure[1]["powerup1"]);
        tempCarsStructure1.Add((List<string>)carsStructure[1]["powerup2"]);
        tempCarsStructure1.Add((List<string>)carsStructure[1]["powerup3"]);

        tempCarsStructure2.Add((List<string>)carsStructure[2]["powerup1"]);
        tempCarsStructure2.Add((List<string>)carsStructure[2]["powerup2"]);
        tempCarsStructure2.Add((List<string>)carsStructure[2]["powerup3"]);

        tempCarsStructure3.Add((List<string>)carsStructure[3]["powerup1"]);
        tempCarsStructure3.Add((List<string>)carsStructure[3]["powerup2"]);
        tempCarsStructure3.Add((List<string>)carsStructure[3]["powerup3"]);

        tempCarsStructure4.Add((List<string>)carsStructure[4]["powerup1"]);
        tempCarsStructure4.Add((List<string>)carsStructure[4]["powerup2"]);
        tempCarsStructure4.Add((List<string>)carsStructure[4]["powerup3"]);

        tempCarsStructure5.Add((List<string>)carsStructure[5]["powerup1"]);
        tempCarsStructure5.Add((List<string>)carsStructure[5]["powerup2"]);
        tempCarsStructure5.Add((List<string>)carsStructure[5]["powerup3"]);

        tempCarsStructure6.Add((List<string>)carsStructure[6]["powerup1"]);
        tempCarsStructure6.Add((List<string>)carsStructure[6]["powerup2"]);
        tempCarsStructure6.Add((List<string>)carsStructure[6]["powerup3"]);

        // Car order in the saved list is the input order, so powerups[c][s] later becomes
        // carsStructure[c]["powerup" + (s + 1)] in loadPowerUps.
        powerups.Add(tempCarsStructure0);
        powerups.Add(tempCarsStructure1);
        powerups.Add(tempCarsStructure2);

        powerups.Add(tempCarsStructure3);
        powerups.Add(tempCarsStructure4);
        powerups.Add(tempCarsStructure5);

        powerups.Add(tempCarsStructure6);

        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        // The inner lists are the caller's own objects, but serializing captures their values now,
        // so later edits need another storePowerUps call.
        bf.Serialize(ms, powerups);

        // And then save...
        PlayerPrefs.SetString("carPowerUps815", System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Appends seven dictionaries to the list passed in and returns that same list, so callers
    /// normally pass an empty list or the entries are added after existing ones.
    /// </summary>
    public List<Dictionary<string, List<string>>> loadPowerUps(List<Dictionary<string, List<string>>> carsStructure)
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        string savedGame = PlayerPrefs.GetString("carPowerUps815", null);
        if (!string.IsNullOrEmpty(savedGame))
        {
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new SavedListBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(savedGame));

            // The saved shape is car, then slot, then values; for example powerup[2][1] holds the
            // "powerup2" values of the third car.
            List<List<List<string>>> powerup = (List<List<List<string>>>)bf.Deserialize(ms);
            // Fixed indexes 0 to 6 and 0 to 2 mean saved data with fewer cars or slots throws
            // ArgumentOutOfRangeException here.
            List<string> powerup1 = powerup[0][0];
            List<string> powerup2 = powerup[0][1];
            List<string> powerup3 = powerup[0][2];

            Dictionary<string, List<string>> tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            // The dictionary holds the deserialized lists themselves, so edits through it change
            // the same objects a later storePowerUps serializes.
            carsStructure.Add(tempDict1);

            powerup1 = powerup[1][0];
            powerup2 = powerup[1][1];
            powerup3 = powerup[1][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

            powerup1 = powerup[2][0];
            powerup2 = powerup[2][1];
            powerup3 = powerup[2][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

            powerup1 = powerup[3][0];
            powerup2 = powerup[3][1];
            powerup3 = powerup[3][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

            powerup1 = powerup[4][0];
            powerup2 = powerup[4][1];
            powerup3 = powerup[4][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

            powerup1 = powerup[5][0];
            powerup2 = powerup[5][1];
            powerup3 = powerup[5][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

            powerup1 = powerup[6][0];
            powerup2 = powerup[6][1];
            powerup3 = powerup[6][2];

            tempDict1 = new Dictionary<string, List<string>>();
            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);
            carsStructure.Add(tempDict1);

        }
        else
        {
            // First-run branch: builds the same seven-car shape with each slot holding "1000",
            // "2000", "3000", then saves it before returning.
            List<string> powerup1 = new List<string>();
            List<string> powerup2 = new List<string>();
            List<string> powerup3 = new List<string>();
            List<List<string>> tempPowerup = new List<List<string>>();
            // The same three lists go into both tempPowerup (saved) and tempDict1 (returned), so
            // one set of objects backs both.
            Dictionary<string, List<string>> tempDict1 = new Dictionary<string, List<string>>();
            List<List<List<string>>> powerup = new List<List<List<string>>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            // After the first car, powerup has one entry and carsStructure has gained one
            // dictionary; each block below adds one more to both.
            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            // Fresh objects for every car, so changing one car's power-up list does not change
            // another's; reusing the old lists would tie all seven together.
            tempDict1 = new Dictionary<string, List<string>>();
            tempPowerup = new List<List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            tempDict1 = new Dictionary<string, List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();
            tempPowerup = new List<List<string>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            tempDict1 = new Dictionary<string, List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();
            tempPowerup = new List<List<string>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            tempDict1 = new Dictionary<string, List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();
            tempPowerup = new List<List<string>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            tempDict1 = new Dictionary<string, List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();
            tempPowerup = new List<List<string>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            tempDict1 = new Dictionary<string, List<string>>();
            powerup1 = new List<string>();
            powerup2 = new List<string>();
            powerup3 = new List<string>();
            tempPowerup = new List<List<string>>();

            powerup1.Add("1000");
            powerup1.Add("2000");
            powerup1.Add("3000");

            powerup2.Add("1000");
            powerup2.Add("2000");
            powerup2.Add("3000");

            powerup3.Add("1000");
            powerup3.Add("2000");
            powerup3.Add("3000");

            tempPowerup.Add(powerup1);
            tempPowerup.Add(powerup2);
            tempPowerup.Add(powerup3);

            tempDict1.Add("powerup1", powerup1);
            tempDict1.Add("powerup2", powerup2);
            tempDict1.Add("powerup3", powerup3);

            powerup.Add(tempPowerup);
            carsStructure.Add(tempDict1);

            // Saving here means the next call takes the deserialize branch and rebuilds seven
            // dictionaries from this data.
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, powerup);

            // And then save...
            PlayerPrefs.SetString("carPowerUps815", System.Convert.ToBase64String(ms.GetBuffer()));
        }
        // Both branches return the caller's list with seven dictionaries appended; on first run,
        // for example, result[4]["powerup3"][2] is "3000".
        return carsStructure;
    }

    /**************************************Store and retrive powerup state for individual cars**************************/

    /*****************************Unlock all content in game*************************************/
    public void unlockAll()
    {
        // Runs first and uses the current carColor and carLocked contents, so those lists must
        // already be loaded or its loops write nothing useful.
        unlockCars();

        // Writes the string "no" under four level and difficulty keys that are read outside this
        // class.
        PlayerPrefs.SetString("level3", "no");
        PlayerPrefs.SetString("level2", "no");
        PlayerPrefs.SetString("DifficultyHard", "no");
        PlayerPrefs.SetString("DifficultyInsane", "no");

        // These two calls only rewrite PlayerPrefs and the three stat fields; dictionaries already
        // handed out by loadPowerUps keep their old values until loaded again.
        unlockPowerups();
        unlockSpeedHandlingBrake();
    }

    /*****************************Unlock all powerups of cars*************************************/

    public void unlockPowerups()
    {
        // Built alongside the saved lists but never returned or stored, so only the nested powerup
        // list reaches PlayerPrefs.
        List<Dictionary<string, List<string>>> carsStructure = new List<Dictionary<string, List<string>>>();

        List<string> powerup1 = new List<string>();
        List<string> powerup2 = new List<string>();
        List<string> powerup3 = new List<string>();
        List<List<string>> tempPowerup = new List<List<string>>();
        Dictionary<string, List<string>> tempDict1 = new Dictionary<string, List<string>>();
        List<List<List<string>>> powerup = new List<List<List<string>>>();

        // Every slot of every car is three "0" entries, in the same car, slot, value shape that
        // loadPowerUps expects when it reads the key.
        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        // Seven blocks follow this pattern, one per car, matching the fixed car indexes 0 to 6 in
        // loadPowerUps.
        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        tempPowerup = new List<List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();
        tempPowerup = new List<List<string>>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();
        tempPowerup = new List<List<string>>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();
        tempPowerup = new List<List<string>>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();
        tempPowerup = new List<List<string>>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);

        tempDict1 = new Dictionary<string, List<string>>();
        powerup1 = new List<string>();
        powerup2 = new List<string>();
        powerup3 = new List<string>();
        tempPowerup = new List<List<string>>();

        powerup1.Add("0");
        powerup1.Add("0");
        powerup1.Add("0");

        powerup2.Add("0");
        powerup2.Add("0");
        powerup2.Add("0");

        powerup3.Add("0");
        powerup3.Add("0");
        powerup3.Add("0");

        tempPowerup.Add(powerup1);
        tempPowerup.Add(powerup2);
        tempPowerup.Add(powerup3);

        tempDict1.Add("powerup1", powerup1);
        tempDict1.Add("powerup2", powerup2);
        tempDict1.Add("powerup3", powerup3);

        powerup.Add(tempPowerup);
        carsStructure.Add(tempDict1);


        // Overwrites any power-up data saved by storePowerUps or loadPowerUps, so the next
        // loadPowerUps returns all zeros.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, powerup);

        // And then save...
        PlayerPrefs.SetString("carPowerUps815", System.Convert.ToBase64String(ms.GetBuffer()));
    }

    /// <summary>
    /// Replaces the three stat lists with higher fixed values for all seven cars and saves each
    /// one, leaving memory and PlayerPrefs in step.
    /// </summary>
    public void unlockSpeedHandlingBrake()
    {
        // New list objects instead of clearing, so any script still holding the old lists keeps
        // the old values.
        carVelocity = new List<string>();
        carHandling = new List<string>();
        carBraking = new List<string>();

        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        // Braking goes from the default 0.01 to 0.0145 for each car.
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");
        carBraking.Add("0.0145");

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        bf.Serialize(ms, carBraking);

        // And then save...
        PlayerPrefs.SetString("carbraking815", System.Convert.ToBase64String(ms.GetBuffer()));



        // Each value is its default plus 0.15, for example 0.825 becomes 0.975 and 1.145 becomes
        // 1.295.
        carVelocity.Add("0.975");
        carVelocity.Add("0.975");
        carVelocity.Add("1.085");
        carVelocity.Add("1.085");
        carVelocity.Add("1.195");
        carVelocity.Add("1.195");
        carVelocity.Add("1.295");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms1 = new System.IO.MemoryStream();
        bf1.Serialize(ms1, carVelocity);

        // And then save...
        PlayerPrefs.SetString("carvelocity815", System.Convert.ToBase64String(ms1.GetBuffer()));

        // Handling rises from the default 9.9 to 11.9 for every car.
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        carHandling.Add("11.9");
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf2 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
        bf2.Serialize(ms2, carHandling);

        // And then save...
        PlayerPrefs.SetString("carhandling815", System.Convert.ToBase64String(ms2.GetBuffer()));
    }

    /// <summary>
    /// Zeroes the colour list held in memory and writes it to every car's colour key, then zeroes
    /// carLocked and saves it.
    /// </summary>
    public void unlockCars()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        // carColor holds only the most recently loaded car's colours; with eight entries loaded,
        // each car ends up with eight "0" entries.
        for(int i=0;i<carColor.Count;i++)
        {
            carColor[i] = "0";
        }
        // One iteration per carLocked entry; with the seven defaults loaded this writes colour
        // keys for cars 1 to 7.
        for (int i = 0; i < carLocked.Count; i++)
        {
            carLocked[i] = "0";
            // The whole zeroed carColor list is serialized once per car, so every car gets the
            // same list; if carColor is empty, each car is saved with an empty list, which
            // loadCarColor then returns as stored.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The key suffix is i + 1, so index 0 writes the key ending "1", index 6 the key
            // ending "7".
            bf.Serialize(ms, carColor);

            // And then save...
            PlayerPrefs.SetString("carColor815" + (i + 1), System.Convert.ToBase64String(ms.GetBuffer()));

        }

        // Saved after the loop so every carLocked entry is already "0" when written.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream ms1 = new System.IO.MemoryStream();
        bf1.Serialize(ms1, carLocked);

        // And then save...
        PlayerPrefs.SetString("carlocked815", System.Convert.ToBase64String(ms1.GetBuffer()));
    }

    // Only lets the saved string lists be read back from stored data.
    private sealed class SavedListBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Called by BinaryFormatter to resolve each type name in the stored data; returning a type
        /// lets deserialization go on and throwing stops it.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Nested lists pass too, because names such as List<List<string>> also start with the
            // List`1 prefix; any other type name is rejected.
            if (typeName == "System.String" || typeName.StartsWith("System.Collections.Generic.List`1"))
            {
                // Passing true makes GetType throw rather than return null when the name cannot be
                // resolved in that assembly.
                return System.Type.GetType(typeName + ", " + assemblyName, true);
            }
            // Load methods do not catch this exception, so stored data with any other type fails
            // the whole load call.
            throw new System.Runtime.Serialization.SerializationException("Unexpected type in saved data: " + typeName);
        }
    }
}
