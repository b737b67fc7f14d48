/*
 * A plain serializable bundle of the resource, building, operation, tab and technology lists, plus
 * a last-online time and an offline cap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public List<Res> AllRes;
    public List<Building> AllBuildings;
    public List<Operation> AllOperations;
    public List<Tab> AllTabs;
    public List<Technology> AllTech;
    public DateTime LastOnline;
    public int OfflineMax;
}
