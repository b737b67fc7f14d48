/*
 * A researchable item with a cost list and effects. Unlock refuses when the item is already
 * researched or unaffordable. Otherwise it deducts every cost, applies each effect once, marks the
 * item researched and raises OnUnlocked. CanUnlock runs the same checks without spending, and
 * ToString lists costs and effects for the detail panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class Technology : Unlockable
{
    public string Description;
    public List<Cost> Costs;
    public List<Effect> OnLearnedEffects;

    public override bool IsUnlocked { get; set; }
    public override event Action OnUnlocked;

    public Technology()
    {

    }

    public Technology(string name, string description,bool status, List<Cost> costs, List<Effect> effects)
    {
        Name = name;
        Description = description;
        IsUnlocked = status;
        Costs = costs;
        OnLearnedEffects = effects;
    }

    public override bool Unlock()
    {
        if (IsUnlocked)
            return false;
        // A failed spend deducts nothing, so the effects and the flag stay untouched.
        if (!Cost.Spend(Costs))
            return false;
        foreach (Effect effect in OnLearnedEffects)
        {
            effect.Apply();
        }
        // The flag is set only after all effects have been applied.
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }
    public bool CanUnlock()
    {
        return !IsUnlocked && Cost.Check(Costs);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(50);
        builder.Append("花费: ");
        builder.AppendLine();
        foreach (var cost in Costs)
        {
            builder.Append(cost.Res.Name);
            builder.Append(": ");
            // Costs here print as the raw float, unlike the two-decimal format of click
            // operations.
            builder.Append(cost.Value);
            builder.AppendLine();
        }
        builder.AppendLine();
        builder.Append("效果: ");
        builder.AppendLine();
        foreach (var effect in OnLearnedEffects)
        {
            builder.Append(effect.ToString());
            builder.AppendLine();
        }
        return builder.ToString();
    }
}
