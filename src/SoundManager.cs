using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

	// sound channels
	public AudioSource bgm;
	public AudioSource oneshot;
	public AudioSource oneshot2;
	public AudioSource loop;

	// sound effects
	public AudioClip activityCheck;
	public AudioClip activity;
	public AudioClip angry;
	public AudioClip beep;
	public AudioClip bellRing;
	public AudioClip buttonclick;
	public AudioClip candy;
	public AudioClip cardSwipe;
	public AudioClip cashDrag;
	public AudioClip cashDragTwo;
	public AudioClip cashRegisterOpen;
	public AudioClip clockTick;
	public AudioClip gameplayOne;
	public AudioClip gameplayTwo;
	public AudioClip happy;
	public AudioClip keyboardPress;
	public AudioClip keypadPress;
	public AudioClip levelComplete;
	public AudioClip levelFail;
	public AudioClip levelUnlock;
	public AudioClip mainMenu;
	public AudioClip poof;
	public AudioClip printReceipt;
	public AudioClip shimmer;
	public AudioClip sparkles;
	public AudioClip uiMove;
	public AudioClip uiPop;
	public AudioClip walk;
	public AudioClip walletOpen;
	public AudioClip wrongInput;

    private SoundManager() // guarantees singleton is the only way to create an instance
    {
    }

    public static SoundManager Instance
    {
        get
        {
            if (instance == null) // needed for cases where some scripts Awake before others
            {
                // FindObjectOfType returns null when no active SoundManager exists, so callers can
                // still receive null.
                instance = GameObject.FindObjectOfType<SoundManager>();
            }

            return instance;
        }
    }

    private void Start()
    {
        // Start runs after Awake, so a copy arriving with a reloaded scene finds the kept one by
        // tag and destroys itself.
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

	/// <summary>
	/// Play the background music.
	/// </summary>
	public void Play_BGM(AudioClip clip)
	{
		// Play restarts from the beginning, even when the same clip was already playing.
		bgm.clip = clip;
		bgm.Play();
	}

	/// <summary>
	/// Plays a one-shot track.
	/// </summary>
	public void Play_OneShot(AudioClip clip)
	{
		// Stopping first cuts off any effect still playing here, so only the newest one is heard
		// on this channel.
		oneshot.Stop();
		oneshot.PlayOneShot(clip);
	}

	/// <summary>
	/// Plays a one-shot track.
	/// </summary>
	public void Play_OneShotTwo(AudioClip clip)
	{
		// A separate channel lets a second effect sound without cutting off the first.
		oneshot2.Stop();
		oneshot2.PlayOneShot(clip);
	}

	/// <summary>
	/// Plays a track on the loop channel, stopping whatever it was playing.
	/// </summary>
	public void Play_Loop(AudioClip clip)
	{
		loop.Stop();
		loop.clip = clip;
		loop.Play();
	}

	/// <summary>
	/// Mutes the audio sources.
	/// </summary>
	public void MuteSounds()
	{
		// Muted sources keep playing silently, so unmuting resumes at the current position.
		bgm.mute = true;
		oneshot.mute = true;
		oneshot2.mute = true;
		loop.mute = true;
	}

	/// <summary>
	/// Enables audio sources.
	/// </summary>
	public void UnMuteSounds()
	{
		bgm.mute = false;
		oneshot.mute = false;
		oneshot2.mute = false;
		loop.mute = false;
	}

	public void LowerVolume()
	{
		// Fixed levels, not scaled ones, so repeated calls give the same result.
		bgm.volume = 0.3f;
		oneshot.volume = 0.2f;
		oneshot2.volume = 0.2f;
		loop.volume = 0.2f;
	}

	public void RaiseVolume()
	{
		bgm.volume = 0.1f;
		oneshot.volume = 1f;
		oneshot2.volume = 1f;
		loop.volume = 1f;
	}
}
