/*
 * Binds one tab button to a Tab. A locked tab hides the button until its unlock event fires. An
 * unlocked tab shows its name, and when clicked it displays its operations and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TabController : MonoBehaviour
{
    private Tab _tab;

    private Button _tabButton;
    private TextMeshProUGUI _text;

    private void Awake()
    {
        _tabButton = GetComponent<Button>();
        _text = GetComponentInChildren<TextMeshProUGUI>();
    }

    private void OnDisable()
    {
        _tab.OnUnlocked -= Unlock;
    }

    public void SetTab(string name)
    {
        _tab = GameManager.Get<Tab>(name);
        if (_tab.IsUnlocked)
        {
            Unlock();
        }
        else
        {
            // Deactivating first runs OnDisable, which removes the handler; subscribing afterwards
            // keeps it in place.
            gameObject.SetActive(false);
            _tab.OnUnlocked += Unlock;
        }
    }

    public void Unlock()
    {
        gameObject.SetActive(true);
        _tabButton.onClick.RemoveAllListeners();
        _tabButton.onClick.AddListener(() => TabContent.DisplayTab(_tab));
        _tabButton.onClick.AddListener(() => AudioManager.Ins.PlaySound("Tab"));
        _text.SetText(_tab.Name);
        _tab.OnUnlocked -= Unlock;
    }
}
