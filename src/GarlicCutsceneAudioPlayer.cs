/*
 * Plays cutscene sounds looked up by clip name. One-shots share the single audioSource, while each
 * looping clip gets its own child AudioSource "channel" that is created on first use and kept.
 * Clips come from the inspector array or from Resources through initAudioNames, and both paths
 * rebuild the name lookup. Start must run before a looping play or fadeOutAll, because it creates
 * the channel dictionary. Fades are three-second coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GarlicCutsceneAudioPlayer : MonoBehaviour {
    public string audioSourcePath;
    public AudioClip[] audioClips;
    public AudioSource audioSource;
    Dictionary<string, AudioSource> audioLoopChannels;

    Dictionary<string, AudioClip> audioClipDict;

    void Start () {
        audioLoopChannels = new Dictionary<string, AudioSource>();
        setupAudioDict();
    }

    /// <summary>
    /// A one-shot fade changes the shared audioSource volume, so it also affects other one-shots
    /// still playing. A looping clip uses its own name as its channel, so replaying it restarts
    /// that same channel.
    /// </summary>
    public void Play (AudioClip clip, bool loop, bool fadeIn) {
        if(!loop)
        {
            audioSource.PlayOneShot(clip);
            if (fadeIn) {
                StartCoroutine(audioSourceFadeIn(audioSource));
            }
        }
        else
        {
            AudioSource chan = Play_Channel(clip.name, clip.name, true);
            if(fadeIn)
            {
                StartCoroutine(audioSourceFadeIn(chan));
            }
        }
    }

    public AudioSource Play_Channel(string chan, string clip_name, bool loop) {
        AudioSource source = Get_Channel(chan);
        // Throws KeyNotFoundException if clip_name was not among audioClips when the lookup was
        // last built.
        AudioClip audio = audioClipDict[clip_name];

        source.loop = loop;
        // The channel is stopped before its clip is swapped, so it always restarts from the
        // beginning.
        source.Stop();
        source.clip = audio;
        source.Play();

        return source;
    }

    AudioSource Get_Channel (string chan) {
        if (!audioLoopChannels.ContainsKey(chan)) {
            GameObject new_obj = new GameObject("channel_" + chan);
            new_obj.AddComponent(typeof(AudioSource));
            new_obj.transform.SetParent(transform);
            audioLoopChannels.Add(chan, new_obj.GetComponent<AudioSource>());
        }

        return audioLoopChannels[chan];
    }

    /// <summary>
    /// Volume rises linearly from 0 to 1 over 3 seconds; for example, 1.5 s in it is 0.5. The final
    /// assignment snaps it to exactly 1, because the last frame can stop short.
    /// </summary>
    IEnumerator audioSourceFadeIn (AudioSource audioSource) {
        audioSource.volume = 0f;
        float fadeInTime = 3f;
        float fadeTimeCount = 0.0f;

        while (fadeTimeCount < fadeInTime) {
            float percentage = fadeTimeCount / fadeInTime;
            audioSource.volume = percentage;
            fadeTimeCount += Time.deltaTime;
            yield return null;
        }

        audioSource.volume = 1f;
    }

    /// <summary>
    /// Inside the loop, volume is 1 minus elapsed/3, falling from 1 toward 0, and it is then set to
    /// exactly 0. The source keeps playing silently.
    /// </summary>
    IEnumerator audioSourceFadeOut (AudioSource audioSource) {
        audioSource.volume = 0f;
        float fadeInTime = 3f;
        float fadeTimeCount = 0.0f;

        while (fadeTimeCount < fadeInTime) {
            float percentage = fadeTimeCount / fadeInTime;
            audioSource.volume = 1 - percentage;
            fadeTimeCount += Time.deltaTime;
            yield return null;
        }

        audioSource.volume = 0f;
    }

    public void Play_sfx(AudioClip clip) {
        Play(clip, false, false);
    }

    /// <summary>
    /// The clip name must already be in the lookup, or the indexer throws.
    /// </summary>
    public void Play(string clipName, bool loop = false, bool fadeIn = false) {
         Play(audioClipDict[clipName], loop, fadeIn);
    }

    public void initAudioNames(string path) {
        audioClips = Resources.LoadAll<AudioClip>(path);
        setupAudioDict();
    }

    /// <summary>
    /// Only looping channels fade; one-shots on the shared audioSource are untouched.
    /// </summary>
    public void fadeOutAll () {
        foreach (AudioSource audioSource in audioLoopChannels.Values) {
            StartCoroutine(audioSourceFadeOut(audioSource));
        }
    }

    /// <summary>
    /// Rebuilt from scratch on each call. Two clips with the same name make Add throw
    /// ArgumentException.
    /// </summary>
    void setupAudioDict() {
        audioClipDict = new Dictionary<string, AudioClip>();

        foreach(AudioClip clip in audioClips) {
            audioClipDict.Add(clip.name, clip);
        }
    }
}
