/*
 * Pairs a resource name with an amount and looks the resource up and caches it on first access;
 * the static helpers test or deduct a whole cost list as one unit.
 */
using System.Collections.Generic;

public class Cost
{
    public string ResName;
    public float Value;

    private Res _res;

    public Res Res
    {
        get
        {
            if (_res == null)
            {
                _res = GameManager.Get<Res>(ResName);
            }
            return _res;
        }
    }

    public Cost()
    {

    }

    public Cost(string type, float value)
    {
        ResName = type; Value = value;
        _res = null;
    }

    public void Increase(float mult)
    {
        Value *= mult;
    }

    //成功扣除返回TRUE
    public static bool Spend(List<Cost> costs)
    {
        foreach (var cost in costs)
        {
            if (!cost.CheckAmount())
                return false;
        }
        foreach(var cost in costs)
        {
            cost.Consume();
        }
        return true;
    }

    //足够返回TRUE
    public static bool Check(List<Cost> costs)
    {
        foreach (var cost in costs)
        {
            if (!cost.CheckAmount())
                return false;
        }
        return true;
    }

    bool CheckAmount()
    {
        return Res.Value >= Value;
    }

    void Consume()
    {
        Res.Use(Value);
    }
} 
