/*
 * Drives one operation row in the UI. SetOperation looks the operation up by name and hides the
 * row if the operation is locked. Otherwise it wires the operate and detail buttons. On every day
 * tick the operate button is coloured by affordability.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OperationController : MonoBehaviour
{
    private Operation _operation;

    private Button _operateButton;
    private Button _detailButton;
    private Image _operateButtonColor;
    private TextMeshProUGUI _operateText;

    private void Awake()
    {
        // Relies on child order: the first Button found is the operate button and the second is
        // the detail button.
        _operateButton = GetComponentsInChildren<Button>()[0];
        _detailButton = GetComponentsInChildren<Button>()[1];
        _operateText = _operateButton.GetComponentInChildren<TextMeshProUGUI>();
        _operateButtonColor = _operateButton.GetComponent<Image>();
    }

    private void OnEnable()
    {
        TimeManager.OnDayPassed += CheckOperationStatusAndShow;
    }

    private void OnDisable()
    {
        TimeManager.OnDayPassed -= CheckOperationStatusAndShow;
    }

    public void SetOperation(string op)
    {
        _operation = GameManager.Get<Operation>(op);
        if (_operation.IsUnlocked)
        {
            Unlock();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Unlock()
    {
        CheckOperationStatusAndShow();
        // Clearing listeners matters because SetOperation runs again on every tab refresh; without
        // it, each refresh would stack another copy of every handler.
        _operateButton.onClick.RemoveAllListeners();
        _detailButton.onClick.RemoveAllListeners();
        _operateText.SetText(_operation.ToString());
        _operateButton.onClick.AddListener(_operation.Operate);
        _detailButton.onClick.AddListener(_operation.ShowDetail);
        _detailButton.onClick.AddListener(() => AudioManager.Ins.PlaySound("Detail"));
        if (_operation is BuildingOperation)
        {
            // Rewrites the label after a click so the building count shown reflects the new total.
            _operateButton.onClick.AddListener(() => _operateText.SetText(_operation.ToString()));
        }
    }

    private void CheckOperationStatusAndShow()
    {
        if (_operation == null)
            return;
        if (_operation.CanOperate())
        {
            // A light green tint marks an affordable operation; otherwise the button is white.
            _operateButtonColor.color = new Color(204 / 255f, 255 / 255f, 178 / 255f, 1);
        }
        else
        {
            _operateButtonColor.color = new Color(1, 1, 1, 1);
        }
    }
}
