/*
 * Shows a message for a given number of real-time seconds and then hides itself; a new message
 * cancels the pending hide, so the timer restarts.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class InfoPanel : MonoBehaviour
    {
        public static InfoPanel Ins;

        private TextMeshProUGUI _info;

        private void Awake()
        {
            if (Ins == null)
            {
                Ins = this;
            }
            else
            {
                Destroy(gameObject);
            }
            _info = GetComponentInChildren<TextMeshProUGUI>();
            gameObject.SetActive(false);
        }

        public void DisplayInfo(string text,float duration)
        {
            // The object must be active before the coroutine starts, because Unity does not run
            // coroutines on inactive objects.
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(Show(text, duration));
        }

        IEnumerator Show(string text,float time)
        {
            _info.SetText(text);
            yield return new WaitForSecondsRealtime(time);
            CloseInfo();
        }

        private void CloseInfo()
        {
            gameObject.SetActive(false);
        }
    }
