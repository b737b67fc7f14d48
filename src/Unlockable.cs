/*
 * Defines the common contract for anything named that can be locked and later unlocked, announcing
 * the change through OnUnlocked.
 */
using UnityEngine;
using System;

public abstract class Unlockable
{
    public string Name;

    public abstract event Action OnUnlocked;
    public abstract bool IsUnlocked { get; set; }

    public abstract bool Unlock();
}
