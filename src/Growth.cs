/// <summary>
/// Binds a resource name to one Mod; Apply and UnApply add and remove that same Mod instance on the
/// resource's growth, and ToString shows a flat value as is or a multiplier times 100 with a
/// percent sign, so 0.1 shows 10%.
/// </summary>
public class Growth
{
    public string ResName;
    public Mod Mod;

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

    public Growth() { }

    public Growth(string type, float value, string source, ModType modType)
    {
        ResName = type;
        Mod = new Mod(value, source, modType);
        _res = null;
    }

    public void Apply()
    {
        Res.AddGrowthMod(Mod);
    }

    public void UnApply()
    {
        Res.RemoveGrowthMod(Mod);
    }

    public override string ToString()
    {
        string buff = Mod.Value > 0 ? "生成增加" : "生成减少";
        return ResName + buff + (Mod.Type == ModType.Flat ? Mod.Value.ToString() : (Mod.Value*100f).ToString() + "%");
    }
}
