/*
 * A generic button operation that spends a list of resource costs and, only when every cost is
 * affordable, applies its click effects and plays its sound; Detail lists each cost to two
 * decimals followed by each effect's text.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ClickOperation : Operation
{
    public override event Action OnUnlocked;

    public List<Cost> Costs;
    public List<Effect> OnClickedEffects;

    public ClickOperation()
    {

    }

    public ClickOperation(string opName) : base(opName)
    {

    }

    public override bool IsUnlocked { get; set; }

    public override void Operate()
    {
        DetailManager.SetDisplay(this);
        // Spend checks all costs before deducting any, so a failed click leaves resources
        // untouched and applies no effects.
        if (Cost.Spend(Costs))
        {
            foreach (Effect e in OnClickedEffects)
            {
                e.Apply();
            }
            AudioManager.Ins.PlaySound(Sound);
        }
        // Refresh runs whether or not the spend succeeded, so button states redraw after every
        // click.
        TabContent.Refresh();
    }

    public override string Detail()
    {
        StringBuilder builder = new StringBuilder(50);
        builder.Append("花费: ");
        builder.AppendLine();
        foreach (var cost in Costs)
        {
            builder.Append(cost.Res.Name);
            builder.Append(": ");
            builder.Append(cost.Value.ToString("F2"));
            builder.AppendLine();
        }
        builder.AppendLine();
        builder.Append("作用: ");
        builder.AppendLine();
        foreach (var effect in OnClickedEffects)
        {
            builder.Append(effect.ToString());
            builder.AppendLine();
        }
        return builder.ToString();
    }

    public override bool Unlock()
    {
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }

    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Uses the same affordability test as Operate but deducts nothing.
    /// </summary>
    public override bool CanOperate()
    {
        return Cost.Check(Costs);
    }
}
