using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TraitsManager Class
/// Create and stores the character's traits
/// </summary>
public class TraitsManager : MonoBehaviour {

    /// <summary>
    /// List with all the traits
    /// </summary>
    public Dictionary<int, Trait> traits;
    
    // Use this for initialization
    void Start () {
        // The dictionary exists only after Start; code reading traits earlier finds null.
        traits = new Dictionary<int, Trait>();

        addTrait(1, "Costume2", "Invisible", string.Empty, string.Empty, false);
        addTrait(2, "Passionate", "Invisible", "-", string.Empty, false);
        addTrait(3, "Mentor", "Invisible", "-", string.Empty, false);
        addTrait(4, "YumeRefused", "Invisible", "-", string.Empty, false);
    }

    void Update() {
    }

    /// <summary>
    /// Creates and adds a new trait 
    /// </summary>
    /// <param name="traitID">Trait's ID</param>
    /// <param name="tname">Trait's name</param>
    /// <param name="tcat">Trait's category: must be Cap, Ed, Int, Sec, Cred or Mythology. If you want to use more than one category you can separate them with a comma.
    /// Ex. "Cap, Int", "Cred,Sec.Int"</param>
    /// <param name="tdesc">Trait's description</param>
    /// <param name="teffect">Trait's effect</param>
    /// <param name="enabled">default value of the trait</param>
    public void addTrait(int traitID, string tname, string tcat, string tdesc, string teffect, bool enabled) {
        // An ID that already exists, enabled or not, is left untouched.
        if (!traits.ContainsKey(traitID)) { //se non esiste
            Trait trait = new Trait(traitID, tname, tcat, tdesc, teffect, enabled);
            traits.Add(traitID, trait); //aggiungo nella lista trait
            Debug.Log("added trait " + traitID + " " + tname + ", " + tdesc);
        }
    }

    /// <summary>
    /// Checks whether the trait exists an is enabled
    /// </summary>
    /// <param name="traitID">The trait we are verifing</param>
    /// <returns> True if trait exists and is enabled, false otherwise</returns>
    public bool hasTrait(int traitID) {
        // Requires both the key and enabled, so a disabled trait reads as absent.
        return traits.ContainsKey(traitID) && traits[traitID].enabled;
    }

    /// <summary>
    /// Enables or disables the trait
    /// </summary>
    /// <param name="traitID">The id of the trait</param>
    /// <param name="isenabled"> True or false</param>
    public void toggleTrait(int traitID, bool isenabled) {
        // An unknown ID throws KeyNotFoundException.
        traits[traitID].enabled = isenabled;
        Debug.Log(traits[traitID].getName() + " enabled: " + isenabled.ToString());
    }

    /// <summary>
    /// Copies back only the enabled flags; names and texts stay as built in Start. Every saved ID
    /// must already exist here, so this must run after Start.
    /// </summary>
    public void restoreTraits(List<Trait> loadedTraits) {
        foreach (Trait t in loadedTraits) {
            traits[t.ID].enabled = t.enabled;
        }
    }
}
