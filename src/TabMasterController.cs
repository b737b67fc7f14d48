/*
 * Assigns the game's tabs to the tab buttons under this object by index at startup, including
 * inactive children, and hides any buttons left over when there are fewer tabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabMasterController : MonoBehaviour
{
    private static List<TabController> _controllers = new List<TabController>();
    private void Awake()
    {
        _controllers = GetComponentsInChildren<TabController>(true).ToList();
    }

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        var tabs = GameManager.GetList<Tab>();
        for (int i=0;i< _controllers.Count; i++)
        {
            if (i >= tabs.Count)
            {
                _controllers[i].gameObject.SetActive(false);
                continue;
            }
            _controllers[i].SetTab(tabs[i].Name);
        }
    }
}
