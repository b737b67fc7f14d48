/*
 * Holds a base number plus separate lists of flat and multiplicative Mods, combines them on every
 * read of Value, and can describe its modifiers grouped by source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

[System.Serializable]
public  class ModifiedFloat
{
    public float BaseValue;
    public List<Mod> FlatMods;
    public List<Mod> MultMods;

    public ModifiedFloat()
    {

    }

    public ModifiedFloat(float value)
    {
        BaseValue = value;
        FlatMods = new List<Mod>();
        MultMods = new List<Mod>();
    }

    public float Value
    {
        // Flats add to the base, while multipliers are added together and then scale the result:
        // base 2, flats 1 and 0.5, and multipliers 0.1 and 0.2 give 3.5 × 1.3 = 4.55.
        get { return (BaseValue + Mod.Sum(FlatMods)) * (1 + Mod.Sum(MultMods)); }
    }

    public void AddMod(Mod mod)
    {
        // Mods of any other type are not stored.
        if (mod.Type == ModType.Flat)
        {
            FlatMods.Add(mod);
        }
        else if (mod.Type == ModType.Multiply)
        {
            MultMods.Add(mod);
        }
    }

    public void RemoveMod(Mod mod)
    {
        // Removal matches by reference, since Mod does not override Equals, and takes out only the
        // first occurrence.
        if (mod.Type == ModType.Flat && FlatMods.Contains(mod))
        {
            FlatMods.Remove(mod);
        }
        else if (mod.Type == ModType.Multiply && MultMods.Contains(mod))
        {
            MultMods.Remove(mod);
        }
    }

    public string ModDetail()
    {
        StringBuilder builder = new StringBuilder(50);
        foreach (var mod in FlatMods.GroupBy(m => m.Source))
        {
            builder.Append(mod.Key);
            builder.Append(": ");
            builder.Append(Mod.Sum(mod.ToList()).ToString("F2"));
            builder.AppendLine();
        }

        foreach (var mod in MultMods.GroupBy(m => m.Source))
        {
            builder.Append(mod.Key);
            builder.Append(": ");
            builder.Append((Mod.Sum(mod.ToList())*100f).ToString("F0"));
            builder.Append("%");
            builder.AppendLine();
        }
        return builder.ToString();
    }
}
