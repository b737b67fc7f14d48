/*
 * A named, unlockable group of operation names; the order of Operations decides which button row
 * shows each operation, and Unlock always succeeds and raises OnUnlocked.
 */
using System;
using System.Collections.Generic;


public class Tab : Unlockable
{
    public List<string> Operations;

    public override event Action OnUnlocked;

    public override bool IsUnlocked { get; set; }

    public Tab() { }

    public Tab(string name, bool status) {
        Name = name;
        IsUnlocked = status;
        Operations = new List<string>();
    }

    public void AddOperation(string op)
    {
        Operations.Add(op);
    }

    public override bool Unlock()
    {
        IsUnlocked = true;
        OnUnlocked?.Invoke();
        return true;
    }
}
