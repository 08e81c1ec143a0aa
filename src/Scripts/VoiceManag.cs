/*
 * Plays the game's sounds behind one on/off flag stored in PlayerPrefs under Voice. Each Play
 * method fires a one-shot clip at the world origin only when sound is on, and the forest ambience
 * loops or stops to match the flag. AudioSwitch flips the flag, saves it, and refreshes the forest
 * loop and the UI button sprites.
 */
using UnityEngine;

public class VoiceManag : MonoBehaviour {

    public AudioClip Switch;
    public AudioClip Coin;
    public AudioClip Wings;
    public AudioClip Branch;
    public AudioClip GameOver;
    public AudioClip Peanut;
    public AudioSource Forest;

    public GameObject UI;

    bool SwitchVoice; 
    // Use this for initialization
    void Start () {
        // The flag must be loaded before the forest loop and the button sprites are set from it.
        LoadVoice();
        ForestPlay();
        UI.GetComponent<UIManager>().VoiceButtonSkin(SwitchVoice);

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayCoin()
    {
        if(SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(Coin,new Vector3(0,0,0));
        }
    }

    public void PlaySwitch()
    {
        if (SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(Switch, new Vector3(0, 0, 0));
        }
    }

    public void PlayWing()
    {
        if (SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(Wings, new Vector3(0, 0, 0));
        }
    }

    public void PlayBranch()
    {
        if (SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(Branch, new Vector3(0, 0, 0));
        }
    }

    public void PlayGameOver()
    {
        if (SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(GameOver, new Vector3(0, 0, 0));
        }
    }
    public void PlayPeanut()
    {
        if (SwitchVoice)
        {
            AudioSource.PlayClipAtPoint(Peanut, new Vector3(0, 0, 0));
        }
    }
    void ForestPlay()
    {
        if (SwitchVoice)
        {
            Forest.Play();
            Forest.loop = true;
        }
        else
        {
            Forest.Stop();
        }
    }
    public void AudioSwitch()
    {
        if (SwitchVoice)
        {
            SwitchVoice = false;
            // Global volume is only set when toggling; at startup, a saved off state instead stops
            // the forest and suppresses the clips.
            AudioListener.volume = 0.0f;
        }
        else if(!SwitchVoice)
        {
            SwitchVoice = true;
            AudioListener.volume = 1f;
        }
        SaveVoice();
        ForestPlay();
        UI.GetComponent<UIManager>().VoiceButtonSkin(SwitchVoice);


    }
    /// <summary>
    /// Stored as 1 for on and 0 for off.
    /// </summary>
    void SaveVoice()
    {
        if(SwitchVoice)
        {
            PlayerPrefs.SetInt("Voice",1);

        }
        else
        {
            PlayerPrefs.SetInt("Voice", 0);
        }
    }
    void LoadVoice()
    {
        // A missing key means sound defaults to on, and any stored value other than 1 means off.
        if(PlayerPrefs.HasKey("Voice"))
        {
            if(PlayerPrefs.GetInt("Voice")==1)
            {
                SwitchVoice = true;
            }
            else
            {
                SwitchVoice = false;
            }
        }
        else
        {
            SwitchVoice = true;

        }

    }
}
