/*
 * A click operation that can be chosen only once. After a successful spend it sets Applied. From
 * then on Operate does nothing, CanOperate reports false, and the label gains a chosen marker.
 */
using System.Collections.Generic;

public class PolicyOperation : ClickOperation
{
    public bool Applied;

    public List<string> MutuallyExclusive;

    public PolicyOperation()
    {

    }

    public PolicyOperation(string opName) : base(opName)
    {

    }

    public override void Operate()
    {
        // Returns before showing details or refreshing, so clicking an applied policy has no
        // visible effect.
        if (Applied)
            return;
        DetailManager.SetDisplay(this);
        if (Cost.Spend(Costs))
        {
            foreach (Effect e in OnClickedEffects)
            {
                e.Apply();
            }
            AudioManager.Ins.PlaySound(Sound);
            Applied = true;
        }
        TabContent.Refresh();
    }

    public override string ToString()
    {
        if (Applied)
        {
            return Name + "(已选择)";
        }
        else
        {
            return Name;
        }
    }

    public override string Detail()
    {
        return base.Detail();
    }

    public override bool CanOperate()
    {
        return !Applied && Cost.Check(Costs);
    }
}
