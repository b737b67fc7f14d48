/*
 * Represents a game resource with a current amount clamped between 0 and Max and a growth rate
 * built from modifiers. Tick adds one step of growth, and Offline adds growth times the elapsed
 * seconds. Most changes raise OnUIChanged so bound UI can redraw.
 */
using System;
using System.Text;

public class Res : Unlockable,IDetailDisplayable
{
    public string Description;

    public float Value;

    public ModifiedFloat Growth;

    private float _max;

    public float Change 
    {
        get { return Growth.Value; }
    }
    public float Max 
    {
        get { return _max; } 
        // Setting Max notifies the UI; the constructor writes _max directly and so raises nothing.
        set { _max = value;
            OnUIChanged?.Invoke();
        }
    }

    public bool Full
    {
        get {
            // Exact equality holds because clamping in ChangeValue, or FullUp, sets Value to
            // exactly Max.
            return Value == Max;
        }
    }

    public override bool IsUnlocked { get; set; }

    public event Action OnUIChanged;
    public override event Action OnUnlocked;

    public Res()
    {

    }

    public Res(string name,string description, float max, bool status)
    {
        Name = name;
        Description = description;
        _max = max;
        IsUnlocked = status;
        Growth = new ModifiedFloat(0);
        Value = 0;
    }

    public void Tick()
    {
        ChangeValue(Change);
        OnUIChanged?.Invoke();
    }

    public void Offline(float seconds)
    {
        // Locked resources gain nothing offline, while Tick itself has no such check.
        if (!IsUnlocked)
            return;
        ChangeValue(Change * seconds);
        OnUIChanged?.Invoke();
    }

    public override bool Unlock()
    {
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }

    public void Use(float num)
    {
        // Overspending is only logged; ChangeValue still clamps the result to 0.
        if (num > Value)
        {
            UnityEngine.Debug.Log("Problem");
        }
        ChangeValue(-num);
    }

    public void FullUp()
    {
        // FullUp and Zero change Value without raising OnUIChanged.
        Value = Max;
    }

    public void Zero()
    {
        Value = 0;
    }

    public void ChangeValue(float num)
    {
        Value += num;
        // Clamps to the range 0 to Max: with Max 100 and Value 95, adding 10 leaves 100.
        if (Value > Max)
        {
            Value = Max;
        }
        if (Value < 0) {
            Value = 0;
        }
        OnUIChanged?.Invoke();
    }

    public void AddGrowthMod(Mod mod)
    {
        Growth.AddMod(mod);
        OnUIChanged?.Invoke();
    }

    public void RemoveGrowthMod(Mod mod)
    {
        Growth.RemoveMod(mod);
        OnUIChanged?.Invoke();
    }

    public string ValueString()
    {
        return Name + " : " + BigNumberHelper.Convert(Value) + "/" + BigNumberHelper.Convert(Max);
    }

    public string ChangeString()
    {
        return Change.ToString("F2");
    }

    public string Detail()
    {
        StringBuilder builder = new StringBuilder(50);
        builder.Append(Name);
        builder.Append(": ");
        builder.Append(Description);
        builder.AppendLine();
        builder.AppendLine();
        builder.Append(Growth.ModDetail());
        builder.AppendLine();
        builder.Append(TimeToValue(Max).ToString());
        builder.Append("分钟后会满");
        return builder.ToString();
    }

    public int TimeToValue(float target)
    {
        // A zero or falling rate returns 0 instead of dividing by it.
        if (Change <= 0)
            return 0;
        // Change is applied once per Tick; the tick count is divided by 60 and truncated, so
        // target 100, Value 40 and Change 0.5 give 60 / 0.5 = 120, then 2.
        return (int)((target - Value) / Change / 60f);
    }
}
