/*
 * Keeps one AudioManager as a static instance, loads every AudioClip under Resources/Sound into a
 * dictionary keyed by clip name, and plays clips by name with PlayOneShot.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Ins;
    AudioSource _source;
    Dictionary<string, AudioClip> _clipDict = new Dictionary<string, AudioClip>();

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

        _source = GetComponent<AudioSource>();
        var clips = Resources.LoadAll<AudioClip>("Sound");
        
        foreach (var clip in clips)
        {
            _clipDict.Add(clip.name, clip);
        }
    }

    public void PlaySound(string name)
    {
        // A null or unknown name falls back to the Click clip at half volume rather than failing.
        if (name == null || !_clipDict.ContainsKey(name))
        {
            ButtonClickSound();
            return;
        }
        _source.PlayOneShot(_clipDict[name]);
    }

	private void ButtonClickSound()
	{
        _source.PlayOneShot(_clipDict["Click"], 0.5f);
    }
}
