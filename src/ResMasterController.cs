/*
 * Pairs the resource rows under this object with the game's resources by index at startup, hiding
 * any rows left over when there are fewer resources than rows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResMasterController : MonoBehaviour
{
    private static List<ResController> _resControllers = new List<ResController>();

    private void Awake()
    {
        // Passing true includes inactive children, so rows hidden in the scene still get assigned.
        _resControllers = GetComponentsInChildren<ResController>(true).ToList();
    }

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        var resList = GameManager.GetList<Res>();
        for (int i = 0; i < _resControllers.Count; i++)
        {
            if (i >= resList.Count)
            {
                _resControllers[i].gameObject.SetActive(false);
                continue;
            }
            _resControllers[i].SetRes(resList[i].Name);
        }
    }
}
