/*
 * A button wrapper for the technology named by TechName. The operation's own IsUnlocked controls
 * whether the button appears. Operate tries to research the cached technology, plays a sound on
 * success and refreshes the tab.
 */
using System;

public class TechnologyOperation : Operation
{
    public override event Action OnUnlocked;

    public string TechName;
    private Technology _tech;

    public Technology Tech
    {
        get
        {
            if (_tech == null)
            {
                _tech = GameManager.Get<Technology>(TechName);
            }
            return _tech;
        }
    }

    public override bool IsUnlocked
    {
        get { return _opUnlocked; }
        set { _opUnlocked = value; }
    }

    public TechnologyOperation()
    {

    }

    public TechnologyOperation(string opName, string tech) : base(opName)
    {
        TechName = tech;
        _tech = null;
    }

    public override void Operate()
    {
        DetailManager.SetDisplay(this);
        // Tech.Unlock performs the research here: it spends the costs and applies the effects, and
        // returns false when the technology is already researched or unaffordable.
        if (Tech.Unlock())
        {
            AudioManager.Ins.PlaySound("Technology");
        }
        TabContent.Refresh();
    }

    public override string Detail()
    {
       return Tech.ToString();
    }

    public override bool Unlock()
    {
        if (IsUnlocked)
            return false;
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }

    public override string ToString()
    {
        // The label uses TechName rather than the operation's Name, with a researched marker once
        // done.
        if (Tech.IsUnlocked)
            return TechName + "(已研究)";
        else return TechName;
    }

    public override bool CanOperate()
    {
        return Tech.CanUnlock();
    }
}
