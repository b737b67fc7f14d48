/*
 * Runs a single game clock: a coroutine advances one day per second of scaled time and raises
 * OnDayPassed, and GetTime formats the counters, leaving out zero years or months.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System;

public class TimeManager : MonoBehaviour
{
    public static TimeManager Ins;

    static int _day;
    static int _month;
    static int _year;


    public static event Action OnDayPassed;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        // The coroutine runs up to its first wait immediately, so the first day passes during
        // Awake.
        StartCoroutine(TimePass());
    }

    public static string GetTime()
    {
        string time = "";
        if (_year > 0)
            time += _year + "年";
        if (_month > 0)
            time += _month + "月";
        time += _day + "天";
        return time;
    }

    IEnumerator TimePass()
    {
        while (true)
        {
            _day++;

            OnDayPassed?.Invoke();

            // OnDayPassed fires with day values 1 to 31. After day 31 the count wraps to 0 and the
            // month advances. After month 11 the month wraps and the year advances.
            if (_day >= 31)
            {
                _day = 0;
                _month++;
                if (_month >= 12)
                {
                    _month = 0;
                    _year++;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
}
