/*
 * Keeps one sound player alive across scenes and plays every game sound through a fixed slot of
 * gameSFX, so the array's inspector order decides which clip each Play method starts. The
 * "musicOn" preference is inverted: 0, which is also what a missing key reads as, means sound on.
 * soundOnOff flips that preference, and toggleSoundButton then mirrors it onto the on/off button
 * children and the mute flag of each source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public static SoundManager _obj;
    public GameObject soundHandler;
    public AudioSource[] gameSFX;
    public AudioClip[] gameMusicClips;
    private bool isSoundOn;

    private void Awake()
    {
        // A second copy arriving with a later scene destroys itself, so only the first instance
        // stays in _obj.
        if (_obj)
        {
            Destroy(gameObject);
        }
        else
        {
            _obj = this;
            DontDestroyOnLoad(this);
        }

        if(PlayerPrefs.GetInt("musicOn") == 0)
        {
            this.isSoundOn = true;
        }
    }

    public void soundOnOff()
    {
        if (PlayerPrefs.GetInt("musicOn") == 0)
        {
            PlayerPrefs.SetInt("musicOn", 1);
            this.isSoundOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("musicOn", 0);
            this.isSoundOn = true;
        }

        this.toggleSoundButton();
    }

    private void EnableSoundHandler()
    {
        this.toggleSoundButton();
    }

    public void toggleSoundButton()
    {
        // Without an assigned soundHandler the sources are not muted either, because the mute loop
        // sits inside this check.
        if(soundHandler != null)
        {
            if (this.isSoundOn)
            {
                soundHandler.transform.GetChild(0).gameObject.SetActive(true);
                soundHandler.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                soundHandler.transform.GetChild(0).gameObject.SetActive(false);
                soundHandler.transform.GetChild(1).gameObject.SetActive(true);
            }

            for (int i = 0; i < gameSFX.Length; i++)
            {
                gameSFX[i].mute = !this.isSoundOn;
            }
        }
    }

    public void MuteIntroMusic(bool isSoundOn)
    {
        // The parameter shadows the field, so this mutes only slot 0 and leaves the stored on/off
        // state unchanged.
        gameSFX[0].mute = !isSoundOn;
    }

    public void StopAllSounds()
    {
        for (int i = 0; i < gameSFX.Length; i++)
        {
            gameSFX[i].Stop();
        }
    }

    public void StopIntroMusic()
    {
        gameSFX[0].Stop();
    }

    public void PlayIntroMusic()
    {
        // Play intro music based on whether it's General Game or Challenges...
        if(PlayerPrefs.GetInt("DEFAULT") == 0)
        {
            gameSFX[0].clip = gameMusicClips[0];
            gameSFX[0].spatialBlend = 0.35f;
        }
        else
        {
            gameSFX[0].clip = gameMusicClips[1];
            gameSFX[0].spatialBlend = 0.25f;
        }

        gameSFX[0].Play();
    }

    public void PlayBallHitSound()
    {
        gameSFX[2].Play();
    }

    public void PlayBowledSound()
    {
        gameSFX[3].Play();
        gameSFX[4].Play();
    }

    public void PlaySixHitSound()
    {
        gameSFX[5].Play();
    }

    public void PlayMileStoneSound()
    {
        gameSFX[6].Play();
    }

    public void PlayCrowdSound()
    {
        gameSFX[7].Play();
    }

    public void PlaySwooshSound()
    {
        gameSFX[8].Play();
    }

    public void PlayCountDownSound()
    {
        gameSFX[9].Play();
    }

    public void StopCountDownSound()
    {
        gameSFX[9].Stop();
    }

    public void PlayIPL_Horn()
    {
        // The horn is opt-in: a missing IPL_Horn key reads as 0 and plays nothing. Using slot 10
        // means gameSFX needs at least eleven sources.
        if(PlayerPrefs.GetInt("IPL_Horn") == 1)
        {
            gameSFX[10].Play();
        }
    }
}
