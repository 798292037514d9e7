using UnityEngine;

/// <summary>
/// Trait Class
/// </summary>
[System.Serializable]
public class Trait {
    /// <summary>
    /// ID of the trait
    /// </summary>
    public int ID;
    /// <summary>
    /// Name of the trait
    /// </summary>
    public string name;
    /// <summary>
    /// Description of the trait
    /// </summary>
    public string description;
    /// <summary>
    /// Effects of the trait
    /// </summary>
    public string effect;
    /// <summary>
    /// Category of the trait
    /// </summary>
    public string category;
    /// <summary>
    /// Coins effect on daily cycle
    /// </summary>
    public int dailyEffectOnCoins;
    /// <summary>
    /// Fame effect on daily cycle
    /// </summary>
    public int dailyEffectOnFame;
    /// <summary>
    /// Suspicion effect on daily cycle
    /// </summary>
    public int dailyEffectOnSuspicion;
    /// <summary>
    /// Health effect on daily cycle
    /// </summary>
    public int dailyEffectOnHealth;
    /// <summary>
    /// Coins percentage effect on daily cycle
    /// </summary>
    public int dailyPercEffectOnCoins;
    /// <summary>
    /// Fame percentage effect on daily cycle
    /// </summary>
    public int dailyPercEffectOnFame;
    /// <summary>
    /// Health percentage effect on daily cycle
    /// </summary>
    public int dailyPercEffectOnHealth;
    /// <summary>
    /// Suspicion percentage effect on daily cycle
    /// </summary>
    public int dailyPercEffectOnSuspicion;
    /// <summary>
    /// True if the trait is enabled
    /// </summary>
    public bool enabled;

    /// <summary>
    /// IDs are the keys in TraitsManager, and restoreTraits matches saved traits by ID, so an ID
    /// must stay the same between saves. Category comes before description in the argument order.
    /// Every daily effect starts at zero. JsonUtility writes all public fields, but only enabled is
    /// restored.
    /// </summary>
    public Trait(int id, string tname, string category, string tdesc, string teffect, bool isEnabled) {
        name = tname;
        description = tdesc;
        this.category = category;
        ID = id;
        enabled = isEnabled;
        effect = teffect;
        dailyEffectOnCoins = 0;
        dailyEffectOnFame = 0;
        dailyEffectOnHealth = 0;
        dailyEffectOnSuspicion = 0;
        dailyPercEffectOnCoins = 0;
        dailyPercEffectOnFame = 0;
        dailyPercEffectOnHealth = 0;
        dailyPercEffectOnSuspicion = 0;
    }

    /// <summary>
    /// Returns the description of the trait
    /// </summary>
    /// <returns>A string</returns>
    public string getDescription() {
        return description;
    }

    /// <summary>
    /// Returns the id of the trait
    /// </summary>
    /// <returns>An int value</returns>
    public int getID() {
        return ID;
    }

    /// <summary>
    /// Returns the name of the trait
    /// </summary>
    /// <returns>A string</returns>
    public string getName() {
        return name;
    }

    /// <summary>
    /// Returns the effect of the trait
    /// </summary>
    /// <returns>A string</returns>
    public string getEffect() {
        return effect;
    }

    /// <summary>
    /// Sets the description of the trait
    /// </summary>
    /// <param name="description">The new description</param>
    public void setDescription(string description) {
        this.description = description;
    }

    /// <summary>
    /// Sets the name of the trait
    /// </summary>
    /// <param name="name">The new name</param>
    public void setName(string name) {
        this.name = name;
    }

    /// <summary>
    /// Tells whether trait is enabled
    /// </summary>
    /// <returns>True if the trait is enabled</returns>
    public bool isEnabled() {
        return enabled;
    }

    /// <summary>
    /// Sets the effect of the trait
    /// </summary>
    /// <param name="effect">The effect of the trait</param>
    public void setEffect(string effect) {
        this.effect = effect;
    }

    /// <summary>
    /// Returns the category of the trait
    /// </summary>
    /// <returns>A string</returns>
    public string getCategory() {
        return category;
    }

    /// <summary>
    /// Sets the category of the trait
    /// </summary>
    /// <param name="cat">The category of the trait</param>
    public void setCategory(string cat) {
        this.category = cat;
    }
}
