/*
 * Binds one UI row to a resource. While the resource is locked, the row stays hidden and waits for
 * the unlock event. Once unlocked, it shows the amount and rate and redraws on OnUIChanged. It
 * also subscribes the resource's Tick to the day timer and tints red when the resource is full.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ResController : MonoBehaviour, IPointerDownHandler
{
    private Res _resource;
    private Image _image;

    private TextMeshProUGUI _valueText;
    private TextMeshProUGUI _changeText;

    private void Awake()
    {
        _image = GetComponent<Image>();
        _valueText = GetComponentsInChildren<TextMeshProUGUI>()[0];
        _changeText = GetComponentsInChildren<TextMeshProUGUI>()[1];
    }

    private void OnDisable()
    {
        if (_resource == null)
        {
            return;
        }
        _resource.OnUIChanged -= UpdateUI;
        // Disabling the row also removes this row's daily Tick of the resource.
        TimeManager.OnDayPassed -= _resource.Tick;
        _resource.OnUnlocked -= Unlock;
    }

    public void SetRes(string res)
    {
        _resource = GameManager.Get<Res>(res);
        if (_resource.IsUnlocked)
        {
            Unlock();
        }
        else
        {
            // Deactivating first runs OnDisable, which unsubscribes Unlock; subscribing afterwards
            // keeps the handler in place.
            gameObject.SetActive(false);
            _resource.OnUnlocked += Unlock;
        }
    }

    public void Unlock()
    {
        // The handler removes itself, so a later unlock event cannot run it again.
        _resource.OnUnlocked -= Unlock;
        gameObject.SetActive(true);
        _resource.OnUIChanged += UpdateUI;
        TimeManager.OnDayPassed += _resource.Tick;
        UpdateUI();
    }

    private void UpdateUI()
    {
        _valueText.SetText(_resource.ValueString());
        _changeText.SetText(_resource.ChangeString());
        DisplayFull(_resource.Full);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DetailManager.SetDisplay(_resource);
    }

    private void DisplayFull(bool status)
    {
        if (status)
        {
            _image.enabled = true;
            // A semi-transparent red overlay marks a full resource.
            _image.color = new Color(1, 40/255f, 0, 90/255f);
        }
        else if (_image!=null && _image.enabled)
        {
            _image.enabled = false;
        }
    }
}
