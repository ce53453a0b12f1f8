/*
 * Controls the pause menu. The Pause/Back button or Resume plays a select sound, unpauses audio
 * and starts the PauseMenuOutro animation. MainMenu restores normal time before loading the
 * MainMenu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Pause : MonoBehaviour
{
    public virtual void Start()
    {
        this.mainCamera = GameObject.Find("Main Camera");
        this.sound = (SoundScript)base.GetComponent(typeof(SoundScript));
    }

    public virtual void Update()
    {
        if (Input.GetButtonDown("Pause/Back"))
        {
            this.Resume();
        }
    }

    public virtual void MainMenu()
    {
        this.sound.PlayInstantly(this.buttonSelect, 0.75f);
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
        AudioListener.pause = false;
    }

    public virtual void Resume()
    {
        this.sound.PlayInstantly(this.buttonSelect, 0.75f);
        base.GetComponent<Animator>().Play("PauseMenuOutro");
        AudioListener.pause = false;
    }

    public virtual void Destroy()
    {
        // Resume leaves Time.timeScale alone; it is set back to 1 only here and in MainMenu.
        Time.timeScale = 1;
        UnityEngine.Object.Destroy(base.gameObject);
    }

    internal GameObject mainCamera;

    internal SoundScript sound;

    public AudioClip buttonSelect;
}
