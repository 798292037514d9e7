/*
 * Serializable snapshot of GameState that SaveLoad writes to and reads from the save file. refresh
 * copies the progress state and both sync values from GameState and the traits from the object
 * tagged Traits_Manager; if that lookup fails with a null reference, an empty trait list is stored
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class TMCSaveData {

    public GameState.GameProgress gameProgress;
    public int lastEventNirvanaSync;
    public int currentRaceNirvanaSync;
    public List<Trait> traits;

    public TMCSaveData(){
    }

    public void refresh() {
        this.gameProgress = GameState.currentState;
        this.lastEventNirvanaSync = GameState.lastEventNirvanaSync;
        this.currentRaceNirvanaSync = GameState.currentRaceNirvanaSync;

        try {
            this.traits = GameObject.FindGameObjectWithTag("Traits_Manager").GetComponent<TraitsManager>().traits.Values.ToList();
        }catch (NullReferenceException) {
            this.traits = new List<Trait>();
        }
    }
}
