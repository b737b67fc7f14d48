/*
 * Acts as a single two-button dialog: DisplayPanel fills in the message and button captions,
 * replaces any earlier handlers, and makes each button run its action and then hide the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class PopupPanel : MonoBehaviour
{
    public static PopupPanel Ins;

    public TextMeshProUGUI Info;
    public Button Left;
    public Button Right;

    TextMeshProUGUI _left;
    TextMeshProUGUI _right;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
        else
        {
            Destroy(gameObject);
        }
        _left = Left.GetComponentInChildren<TextMeshProUGUI>();
        _right = Right.GetComponentInChildren<TextMeshProUGUI>();
        // The panel starts hidden until DisplayPanel is called.
        gameObject.SetActive(false);
    }

    public void DisplayPanel(string text, string left, string right, Action leftButton, Action rightButton)
    {
        gameObject.SetActive(true);
        Info.SetText(text);
        _left.SetText(left);
        _right.SetText(right);

        // Clearing first keeps actions from an earlier popup from firing again; each button
        // invokes its action before hiding the panel.
        Left.onClick.RemoveAllListeners();
        Right.onClick.RemoveAllListeners();
        Left.onClick.AddListener(() => leftButton());
        Left.onClick.AddListener(() => gameObject.SetActive(false));
        Right.onClick.AddListener(() => rightButton());
        Right.onClick.AddListener(() => gameObject.SetActive(false));
    }
}
