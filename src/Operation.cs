/*
 * Abstract base for every button-driven action; it adds a sound name and a shared unlock flag to
 * the unlockable contract.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// These attributes let XmlSerializer read and write the four subclasses through Operation-typed
/// references.
/// </summary>
[XmlInclude(typeof(ClickOperation))]
[XmlInclude(typeof(BuildingOperation))]
[XmlInclude(typeof(TechnologyOperation))]
[XmlInclude(typeof(PolicyOperation))]
public abstract class Operation : Unlockable, IDetailDisplayable
{
    public string Sound;
    /// <summary>
    /// Backing field for subclasses that implement IsUnlocked on top of it.
    /// </summary>
    protected bool _opUnlocked;

    public override abstract event Action OnUnlocked;
    public override abstract bool IsUnlocked { get; set; }
    public abstract void Operate();
    public abstract string Detail();
    public override abstract bool Unlock();
    public abstract bool CanOperate();

    public Operation()
    {

    }

    public Operation(string name)
    {
        Name = name;
    }

    public void ShowDetail()
    {
        DetailManager.SetDisplay(this);
    }
}
