/*
 * Shows the Detail text of whichever IDetailDisplayable was last passed to SetDisplay, refreshing
 * it at once and then every 0.5 seconds from Update.
 */
using TMPro;
using UnityEngine;

public class DetailManager : MonoBehaviour
{
    /// <summary>
    /// These are static so SetDisplay can be called without a reference to the component, and they
    /// keep their values across scene reloads.
    /// </summary>
    private static TextMeshProUGUI _text;
    private static IDetailDisplayable _display;

    //每0.5秒更新一次内容
    private const float DISPLAY_DURATION = 0.5f;
    private float _time = 0;

    private void Awake()
    {
        _text = GetComponentInChildren<TextMeshProUGUI>();
    }

    private void Update()
    {
        _time += Time.deltaTime;
        //每0.5秒更新一次
        if (_time >= DISPLAY_DURATION)
        {
            Show();
            _time = 0;
        }
    }

    public static void SetDisplay(IDetailDisplayable display)
    {
        _display = display;
        //重新设置以后就刷新一次
        Show();
    }

    static void Show()
    {
        if (_display == null)
        {
            return;
        }
        _text.SetText(_display.Detail());
    }

}
