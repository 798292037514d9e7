/*
 * Persists game progress as JSON in saveGame.npy under Application.persistentDataPath. Save
 * snapshots GameState into a new TMCSaveData through refresh and overwrites the file. Load parses
 * the file into a cached object that getLoadedData returns, so getLoadedData returns null until a
 * Load has found the file.
 */
using System;
using UnityEngine;
using System.IO;

public static class SaveLoad { //has to be static

    //not really echivalent to GameState variables.
    static TMCSaveData dataToSave;
    static TMCSaveData loadedData; 

    public static void Save() {
        dataToSave = new TMCSaveData();
        dataToSave.refresh(); 
        
        string json = JsonUtility.ToJson(dataToSave);
        File.WriteAllText(Application.persistentDataPath + "/saveGame.npy", json);
        
        Debug.Log("saved");
    }

    public static void Load() {
        
        // With no file present, loadedData keeps its previous value.
        if (File.Exists(Application.persistentDataPath + "/saveGame.npy")) {
            string json = File.ReadAllText(Application.persistentDataPath + "/saveGame.npy");
            
            loadedData = JsonUtility.FromJson<TMCSaveData>(json);

            Debug.Log("Loaded currentGameProgress: " + loadedData.gameProgress);
            Debug.Log("Loaded evNirvSync: " + loadedData.lastEventNirvanaSync);
            Debug.Log("Loaded raceNirvSync: " +  loadedData.currentRaceNirvanaSync);
            Debug.Log("Loaded Traits: " + loadedData.traits.Count);
        }
    }
    public static void ClearSave() {
        // File.Delete does not throw when the file is absent.
        File.Delete(Application.persistentDataPath + "/saveGame.npy");
    }

    public static bool isSavedDataAvailable() {
        if (File.Exists(Application.persistentDataPath + "/saveGame.npy"))
            return true;
        else
            return false;
    }
    
    public static TMCSaveData getLoadedData() {
        return loadedData;
    }

}
