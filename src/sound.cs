using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named sound effects (Resources "Sound/&lt;name&gt;") on sfx and the music on bgm; each
/// group follows its volume setting. sfx.volume itself is the effects' master, which cutscenes fade.
/// </summary>
public class sound : MonoBehaviour
{
    public static sound ins;

    public enum group_type { bgm, sfx }

    public AudioSource bgm;
    public AudioSource sfx;
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        bgm.clip = Resources.Load<AudioClip>("Sound/bgm");
        bgm.loop = true;
        bgm.volume = addon.ins.setting.Get_volume(group_type.bgm);
        bgm.Play();
    }

    public void Play_Sfx(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>("Sound/" + name);
            clips.Add(name, clip);
        }
        Play_Sfx(clip);
    }

    public void Play_Sfx(AudioClip clip)
    {
        sfx.PlayOneShot(clip, addon.ins.setting.Get_volume(group_type.sfx));
    }
}
