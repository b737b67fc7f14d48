/*
 * Holds static state for the tab currently shown. DisplayTab fills operation rows by index from
 * the tab's operation names and hides unused rows. Refresh redraws the same tab after an operation
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TabContent : MonoBehaviour
{ 
    private static Tab _tab;

    private static List<OperationController> _opControllers = new List<OperationController>();

    private void Awake()
    {
        _opControllers = GetComponentsInChildren<OperationController>(true).ToList();
    }

    public static void DisplayTab(Tab tab)
    {
        _tab = tab;
        // Operations beyond the row count are only logged and get no row.
        if (_tab.Operations.Count > _opControllers.Count)
        {
            Debug.Log("Need more opcontrollers");
        }
        for(int i=0;i< _opControllers.Count; i++)
        {
            if (i >= _tab.Operations.Count)
            {
                _opControllers[i].gameObject.SetActive(false);
            }
            else
            {
                _opControllers[i].gameObject.SetActive(true);
                _opControllers[i].SetOperation(_tab.Operations[i]);
            }
        }
    }

    public static void  Refresh()
    {
        // Needs an earlier DisplayTab call; before that, _tab is null.
        DisplayTab(_tab);
    }
}
