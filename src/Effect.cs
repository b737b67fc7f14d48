/*
 * Defines the effects applied from lists such as a Building's OnBuiltEffects: adding to a
 * resource, changing its maximum, applying a Growth, unlocking an item, or extending the
 * offline-day cap. Subclasses store only names and numbers as public fields for XML. They resolve
 * the live object through GameManager.Get on first use.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XmlSerializer must have each concrete subclass listed to read a List&lt;Effect&gt;, and each
/// closed UnlockEffect type is listed separately.
/// </summary>
[XmlInclude(typeof(ResDirectChangeEffect))]
[XmlInclude(typeof(ResGrowthModEffect))]
[XmlInclude(typeof(ResMaxEffect))]
[XmlInclude(typeof(UnlockEffect<Res>))]
[XmlInclude(typeof(UnlockEffect<Operation>))]
[XmlInclude(typeof(UnlockEffect<Tab>))]
[XmlInclude(typeof(OfflineProgressEffect))]
public abstract class Effect
{
    public abstract void Apply();
}
//建造成就的时候会再游戏里产生的效果
//*************************offline progress*****************************

public class OfflineProgressEffect : Effect
{
    public int Days;

    public override void Apply()
    {
        // Raises GameManager's offline cap, which CalcOfflineProgress uses to clamp the credited
        // days.
        GameManager.Ins.IncreaseOfflineMax(Days);
    }
    public override string ToString()
    {
        return "增加离线收益最大天数" + Days + "天";
    }
}


//*************************单纯资源数值上的变化***********************
public class ResDirectChangeEffect : Effect
{
    public string Type;
    public float Change;
    /// <summary>
    /// This field is private, so XmlSerializer skips it; after loading only Type is set, and the
    /// Res is found on first access.
    /// </summary>
    private Res _res;

    public Res Res
    {
        get
        {
            // The result is cached only once found; an unknown name yields null and is looked up
            // again on the next access.
            if (_res == null)
            {
                _res = GameManager.Get<Res>(Type);
            }
            return _res;
        }
    }

    public ResDirectChangeEffect()
    {

    }

    public ResDirectChangeEffect(string type, float change)
    {
        Type = type;
        Change = change;
        _res = null;
    }

    public override void Apply()
    {
        Res.ChangeValue(Change);
    }

    public override string ToString()
    {
        return "增加" + Change + Type;
    }
}

//*************************自动增长相关***********************
public class ResGrowthModEffect : Effect
{
    public Growth Growth;

    public ResGrowthModEffect()
    {
    }

    public ResGrowthModEffect(Growth growth) { this.Growth = growth; }

    public override void Apply()
    {
        Growth.Apply();
    }

    public override string ToString()
    {
        return Growth.ToString();
    }
}

//**************************最大容量变化效果*****************************
public class ResMaxEffect : Effect
{
    public string ResName;
    public float Change;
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

    public ResMaxEffect() { }

    public ResMaxEffect(string type, float change)
    {
        ResName = type;
        Change = change;
        _res = null;
    }

    public override void Apply()
    {
        // Change is added as is, so a negative value lowers the maximum.
        Res.Max += Change;
        
    }

    public override string ToString()
    {
        // A negative Change keeps its sign in the text, so -10 gives the decrease word followed by
        // 最大值-10.
        return (Change >= 0 ? "增加" : "减少")+ ResName + " 最大值" + Change;
    }
}

//************************解锁, 显示效果******************************
public class UnlockEffect<T> : Effect where T : Unlockable
{
    //解锁的名称
    public string UnlockName;
    //解锁对象
    private T _unlockable;

    public T Unlockable
    {
        get
        {
            if (_unlockable == null)
            {
                _unlockable = GameManager.Get<T>(UnlockName);
            }
            return _unlockable; 
        }
    }

    public UnlockEffect() { }
    
    public UnlockEffect(string name)
    {
        UnlockName = name;
        _unlockable = null;
    }


    public override void Apply()
    {
        // Skipping an item that is already unlocked keeps its OnUnlocked from firing twice.
        if (Unlockable.IsUnlocked)
        {
            return;
        }
        Unlockable.Unlock();
        
    }
    public override string ToString()
    {
        return "解锁" + UnlockName;
    }
}
