/*
 * Runs the menu. Start reads the PlayerPrefs key "IsNext" to show either the front screen or level
 * selection, and the key "sound" to mute or unmute the three audio sources. The buttons move
 * between the two panels, save the chosen level under "LoadLevelNo" before loading build index 1
 * asynchronously, or flip the sound setting and save it.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class Play : MonoBehaviour
{
    [Header("====Image====")]
    public Image BG;
    public Image Front, SelectLevel,Loading;
    public Button SoundOnB, SoundOnn, SoundOffB, SoundOfff;
    [Header("====Audio====")]
    public AudioSource a1;
    [Header("====Audio====")]
    public AudioSource bg;
    [Header("====Audio====")]
    public AudioSource wind;
    public AudioClip ButtonSound;
    [Header("====Int====")]
    public int IsFirst;
    public int LoadLevelNo,IsNext;
    void Start()
    {
        // GetInt returns 0 for a missing key, so a first launch shows the front screen with sound
        // on.
        IsNext = PlayerPrefs.GetInt("IsNext");
        a1 = gameObject.GetComponent<AudioSource>();
            if (IsNext == 1)
            {
                Front.gameObject.SetActive(false);
                SelectLevel.gameObject.SetActive(true);
            }
            else
            {
                Front.gameObject.SetActive(true);
                SelectLevel.gameObject.SetActive(false);
            
            }
        
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            a1.mute = false;
            bg.mute = false;
            wind.mute = false;
            // Of the four buttons, SoundOnn and SoundOffB show while sound plays, and SoundOnB and
            // SoundOfff show while muted.
            SoundOnB.gameObject.SetActive(false);
            SoundOnn.gameObject.SetActive(true);
            SoundOffB.gameObject.SetActive(true);
            SoundOfff.gameObject.SetActive(false);
        }
        else
        {
            a1.mute = true;
            bg.mute = true;
            wind.mute = true;
            SoundOnB.gameObject.SetActive(true);
            SoundOnn.gameObject.SetActive(false);
            SoundOffB.gameObject.SetActive(false);
            SoundOfff.gameObject.SetActive(true);
        }
        
    }

    public void play()
    {
        a1.PlayOneShot(ButtonSound);
        Front.gameObject.SetActive(false);
        SelectLevel.gameObject.SetActive(true);
    }

    public void Back()
    {
        a1.PlayOneShot(ButtonSound);
        SelectLevel.gameObject.SetActive(false);
        Front.gameObject.SetActive(true);
    }

    public void LoadLevel(int LevelNo)
    {
        a1.PlayOneShot(ButtonSound);
        LoadLevelNo = LevelNo;
        PlayerPrefs.SetInt("LoadLevelNo", LoadLevelNo);
         SelectLevel.gameObject.SetActive(false);
            Loading.gameObject.SetActive(true);
            // Scene 1 always loads, and the chosen level reaches it only through the saved
            // LoadLevelNo.
            Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// Unmutes the sources and stores 0, matching Start's sound-on branch, while SoundOn mutes them
    /// and stores 1.
    /// </summary>
    public void SoundOff()
    {
        a1.PlayOneShot(ButtonSound);
        a1.mute = false;
        bg.mute = false;
        wind.mute = false;
        PlayerPrefs.SetInt("sound", 0);
        SoundOnB.gameObject.SetActive(false);
        SoundOnn.gameObject.SetActive(true);
        SoundOffB.gameObject.SetActive(true);
        SoundOfff.gameObject.SetActive(false);
    }

    public void SoundOn()
    {
        a1.PlayOneShot(ButtonSound);
        a1.mute = true;
        bg.mute = true;
        wind.mute = true;
        PlayerPrefs.SetInt("sound", 1);

        SoundOnB.gameObject.SetActive(true);
        SoundOnn.gameObject.SetActive(false);
        SoundOffB.gameObject.SetActive(false);
        SoundOfff.gameObject.SetActive(true);

    }
}
