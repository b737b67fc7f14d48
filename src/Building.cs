/*
 * Describes a buildable structure whose costs, effects and count are public fields for XML
 * serialization. CanBuild only checks the costs. Build spends them, increments Count, raises each
 * cost by PriceRatio and then applies every built effect, so a failed spend changes nothing here.
 */
using System.Collections.Generic;
using System.Text;

public class Building : Unlockable
{
    //建造这个建筑需要的资源
    public List<Cost> BuildingCosts;
    //建造之后产生的效果(资源产量加成先不考虑)
    public List<Effect> OnBuiltEffects;
    //建造说明
    public string Description;
    //建造个数
    public int Count;
    //成本增加倍数
    public float PriceRatio;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor; Count starts at 0 in both constructors.
    /// </summary>
    public Building() { }

    public Building(string name, string description, float priceRatio, bool status, List<Cost> costs, List<Effect> effects)
    {
        this.Name = name;
        this.Description = description;
        this.PriceRatio = priceRatio;
        //资源状态
        this.IsUnlocked = status;
        //设置建筑物解锁需要的资源
        this.BuildingCosts = costs;
        //绑定影响
        this.OnBuiltEffects = effects;
    }

    public override bool IsUnlocked { get; set; }
    public override event System.Action OnUnlocked;
    /// <summary>
    /// Always reports success, and OnUnlocked fires even if the building was already unlocked.
    /// </summary>
    public override bool Unlock()
    {
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }
    public bool CanBuild()
    {
        //检查资源
        return Cost.Check(BuildingCosts);
    }
    //建造建筑
    public bool Build()
    {
        //检查资源
        if (!(Cost.Spend(BuildingCosts)))
        {
            return false;
        }
        //产生建筑
        //建造数量上涨
        Count += 1;
        // Costs rise before the effects run, and IncreaseCost raises OnUIChanged so listeners can
        // refresh the shown prices.
        IncreaseCost();
        //产生效果
        foreach (var effect in OnBuiltEffects)
        {
            effect.Apply();
        }

        return true;
    }
    //在修改的时候调用以修改相关面板信息
    public override string ToString()
    {
        var sb = new StringBuilder(50);
        sb.Append(Name + ": ");
        sb.AppendLine();
        sb.Append("建造花费: ");
        sb.AppendLine();
        foreach (var cost in BuildingCosts)
        {
            sb.Append(cost.Res.Name);
            sb.Append(": ");
            // Cost values are printed with two decimals, so 12.5 shows as 12.50.
            sb.Append(cost.Value.ToString("F2"));
            sb.AppendLine();
        }
        sb.AppendLine();
        sb.Append("作用: ");
        sb.AppendLine();
        foreach (var eff in OnBuiltEffects)
        {
            sb.Append(eff.ToString());
            sb.AppendLine();
        }
        return sb.ToString();
    }
    //建造后改变花费
    private void IncreaseCost()
    {
        foreach (var cost in BuildingCosts)
        {
            cost.Increase(PriceRatio);
        }
        OnUIChanged?.Invoke();
    }

    public event System.Action OnUIChanged;
}
