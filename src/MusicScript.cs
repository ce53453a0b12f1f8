/*
 * Plays background music through the AudioSource on this object, with fades, instant play,
 * looping, mute and pitch changes. Awake decides once whether music is off, and every later method
 * checks that flag first, so nothing touches the AudioSource after it is destroyed. The fade and
 * pitch coroutines ease a value each frame with Mathf.Lerp, then snap to the exact target once
 * close.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MusicScript : MonoBehaviour
{
    public virtual void Awake()
    {
        this.music = base.GetComponent<AudioSource>();
        // Music is turned off only when the Sound preference is 0 and the scene is not MainMenu.
        // In MainMenu it plays regardless, and a missing key reads as 0.
        if (PlayerPrefs.GetInt("Sound") == 0 && Application.loadedLevelName != "MainMenu")
        {
            // The component is removed rather than muted, so musicOff must guard every later use
            // of this.music.
            UnityEngine.Object.Destroy(this.music);
            this.musicOff = true;
        }
        else
        {
            this.musicOff = false;
        }
    }

    public virtual void Start()
    {
        if (this.fadeInStart == true)
        {
            base.StartCoroutine(this.MusicFadeIn(this.startClip, this.startVolume));
        }
        if (this.instantStart == true)
        {
            this.PlayInstantly(this.startClip, this.startVolume);
        }
        this.ChangeLoop(this.startLoop);
    }

    public virtual void Mute(bool mute)
    {
        if (this.musicOff == true)
        {
            return;
        }
        this.music.mute = mute;
    }

    public virtual System.Collections.IEnumerator MusicFadeIn(AudioClip newClip, float fullVolume)
    {
        if (this.musicOff == true)
        {
            yield break;
        }
        if (newClip != null)
        {
            this.music.clip = newClip;
        }
        this.music.volume = 0;
        this.music.Play();
        // Each frame closes the fraction musicFadeRate*deltaTime of the remaining gap. With
        // fullVolume 1, rate 2 and deltaTime 0.02, volume goes 0, 0.04, 0.078 and so on until
        // above 0.9. A fullVolume of 0.1 or less skips the loop.
        while (this.music.volume < fullVolume - 0.1f)
        {
            this.music.volume = Mathf.Lerp(this.music.volume, fullVolume, this.musicFadeRate * Time.deltaTime);
            yield return 0;
        }
        // Snaps the last 0.1 instead of waiting on the lerp, which only approaches its target.
        this.music.volume = fullVolume;
        yield break;
    }

    public virtual System.Collections.IEnumerator MusicFadeOut()
    {
        if (this.musicOff == true)
        {
            yield break;
        }
        while (this.music.volume > 0.1f)
        {
            this.music.volume = Mathf.Lerp(this.music.volume, 0, this.musicFadeRate * Time.deltaTime);
            yield return 0;
        }
        this.music.volume = 0;
        this.music.Stop();
        yield break;
    }

    public virtual void PlayInstantly(AudioClip newClip, object newVolume)
    {
        if (this.musicOff == true)
        {
            return;
        }
        this.music.Stop();
        if (newClip != null)
        {
            this.music.clip = newClip;
        }
        // A null newVolume keeps the current volume. Any other value is unboxed to a float.
        if (!RuntimeServices.EqualityOperator(newVolume, null))
        {
            this.music.volume = RuntimeServices.UnboxSingle(newVolume);
        }
        this.music.Play();
    }

    public virtual void ChangeLoop(bool loop)
    {
        if (this.musicOff == true)
        {
            return;
        }
        this.music.loop = loop;
    }

    public virtual void Stop()
    {
        if (this.musicOff == true)
        {
            return;
        }
        this.music.Stop();
    }

    public virtual System.Collections.IEnumerator ChangePitch(float incrementAmount, string type)
    {
        if (this.musicOff == true)
        {
            yield break;
        }
        // incrementAmount is an offset for Increase and Decrease but an absolute pitch for Change
        // and Instant. An unmatched type changes nothing.
        if (type == "Increase")
        {
            // Pitch 1 and amount 0.5 give target 1.5, eased until above 1.49 and then set exactly.
            // A negative amount skips the loop and jumps.
            float targetPitch = this.music.pitch + incrementAmount;
            while (this.music.pitch < targetPitch - 0.01f)
            {
                this.music.pitch = Mathf.Lerp(this.music.pitch, targetPitch, this.musicPitchRate * Time.deltaTime);
                yield return 0;
            }
            this.music.pitch = targetPitch;
        }
        else if (type == "Decrease")
        {
            this.music.pitch = this.music.pitch - incrementAmount;
        }
        else if (type == "Change")
        {
            // Eases toward the target from either side. An equal pitch matches neither branch and
            // is left as is.
            if (this.music.pitch < incrementAmount)
            {
                while (this.music.pitch < incrementAmount - 0.01f)
                {
                    this.music.pitch = Mathf.Lerp(this.music.pitch, incrementAmount, this.musicPitchRate * Time.deltaTime);
                    yield return 0;
                }
                this.music.pitch = incrementAmount;
            }
            else if (this.music.pitch > incrementAmount)
            {
                while (this.music.pitch > incrementAmount + 0.01f)
                {
                    this.music.pitch = Mathf.Lerp(this.music.pitch, incrementAmount, this.musicPitchRate * Time.deltaTime);
                    yield return 0;
                }
                this.music.pitch = incrementAmount;
            }
        }
        else if (type == "Instant")
        {
            this.music.pitch = incrementAmount;
        }
        yield break;
    }

    public float musicFadeRate;

    public float musicPitchRate;

    internal AudioSource music;

    public bool fadeInStart;

    public bool instantStart;

    public float startVolume;

    public bool startLoop;

    public AudioClip startClip;

    internal bool musicOff;
}
