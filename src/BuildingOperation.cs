/*
 * Exposes a named building as a clickable operation. The building is looked up by name on first
 * use and cached. Operate asks it to build and plays a sound only when the build succeeds. It then
 * refreshes the tab so button labels and affordability redraw.
 */
using System;

public class BuildingOperation : Operation
{
    public override event Action OnUnlocked;

    public string BuildingName;
    private Building _building;

    public Building Building
    {
        get
        {
            if (_building == null)
            {
                // Resolved once, so changing BuildingName afterwards does not look the building up
                // again.
                _building = GameManager.Get<Building>(BuildingName);
            }
            return _building;
        }
    }

    public override bool IsUnlocked
    {
        get { return _opUnlocked; }
        set { _opUnlocked = value; }
    }

    public BuildingOperation()
    {

    }
    
    public BuildingOperation(string opName, string building) : base(opName)
    {
        BuildingName = building;
    }

    public override void Operate()
    {
        DetailManager.SetDisplay(this);
        if (Building.Build())
        {
            AudioManager.Ins.PlaySound("Building");
        }
        TabContent.Refresh();
    }

    public override string Detail()
    {
        return Building.ToString();
    }

    public override string ToString()
    {
        // The label shows the current count; for example, a building named Farm with 3 built reads
        // Farm(3).
        return Building.Name + "(" + Building.Count + ")";
    }

    public override bool Unlock()
    {
        _opUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }

    public override bool CanOperate()
    {
        return Building.CanBuild();
    }
}
