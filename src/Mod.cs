/*
 * Holds one modifier value tagged with its source and type; Sum adds the values of any list
 * regardless of type and returns 0 for an empty list.
 */
using System.Collections.Generic;

public class Mod
{
    public float Value;
    public string Source;
    public ModType Type;

    public Mod() { }

    public Mod(float value, string source, ModType type)
    {
        Value = value;
        Source = source;
        Type = type;
    }

    public static float Sum(List<Mod> mods)
    {
        float sum = 0;
        foreach (Mod mod in mods)
        {
            sum += mod.Value;
        }
        return sum;
    }
  
}
