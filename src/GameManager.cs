/*
 * Runs one level's session. Awake reads the saved level and unlock progress from PlayerPrefs.
 * Start applies the sound setting and calls LevelOn to switch on that level's objects, camera
 * pose, enemy and lock and object sets, then OffAnim plays a timed intro before handing control to
 * the player. Other scripts reach this shared state through the static GMInstance and set flags
 * such as IsGameOver, GameWin and UnlockTheDoor, which Update polls to start the end-of-level
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region --INSTANCE--
    /// <summary>
    /// Set in Awake. GrannyTarget reads and writes the chase, hear and game-over flags through this
    /// reference.
    /// </summary>
    public static GameManager GMInstance;
    #endregion

    [Header("====Button====")]
    public Button OpenObject;
    public Button PickUpObjB;
    public Button BadDown;
    public Button BadUp;
    public Button Drop;
    public Button Pause;

    [Header("====PlayerControl====")]
    public ETCJoystick PlayerWalk;
    public ETCTouchPad Rotate;
    public Canvas C1;

    [Header("====Object====")]
    public GameObject OpenObj;
    public GameObject BadObj;
    public GameObject Player;
    public GameObject[] Granny;
    public GameObject SelectedGranny;
    public GameObject StartCam;
    public List<GameObject> AllObj = new List<GameObject>();
    public List<GameObject> AllObj_Level_1 = new List<GameObject>();
    public List<GameObject> AllObj_Level_2 = new List<GameObject>();
    public List<GameObject> AllObj_Level_3 = new List<GameObject>();
    public List<GameObject> AllObj_Level_4 = new List<GameObject>();
    public List<GameObject> AllObj_Level_5 = new List<GameObject>();
    public List<GameObject> AllObj_Level_6 = new List<GameObject>();
    public GameObject ObjPoint;
    public GameObject[] Locks;
    public GameObject[] Locks_Level_1;
    public GameObject[] Locks_Level_2;
    public GameObject[] Locks_Level_3;
    public GameObject[] Locks_Level_4;
    public GameObject[] Locks_Level_5;
    public GameObject[] Locks_Level_6;
    public GameObject Unlock;
    public GameObject PickedObj;

    [Header("====Transform====")]
    public Transform[] CamAnimPos;
    public Transform SelectedCamPos;

    [Header("====Image====")]
    public Image PauseI;
    public Image GameOver;
    public Image WinI;
    public Image Blood;
    public Image Ring;

    [Header("====Int====")]
    public int IsNext;
    public int DoorUnlock;
    public int[] DoorUnlockCount;
    public int SelectedCount;

    [Header("====Bool====")]
    public bool IsChase;
    public bool IsHear;
    public bool IsDetectInRange;
    public bool IsGameOver;
    public bool UnlockTheDoor;
    public bool GameWin;
    public bool LockerKey;
    public bool CarKey;


    public GameObject ChaseTarget;
    public GameObject HearTarget;
    public GameObject RangeTarget;

    [Header("====Text====")]
    public Text LeaveHouseText;
    public Text AllObjectName;

    public Text HintText;

    [Header("====Audio====")]
    public AudioSource a1;

    [Header("====Audio====")]
    public AudioSource BG;

    [Header("====Audio====")]
    public AudioSource Wind;
    public AudioClip Collision;
    public AudioClip ButtonSound;

    [Header("====LevelSelect====")]
    public GameObject[] Levels;
    public GameObject LevelSelect;
    public GameObject SelectedLevel;

    public int i;
    public int LcNo;
    public int LevelNo;
    public int UnlockLevel;
    public string FindName;

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first run loads level index 0 with
    /// UnlockLevel 0. The intro camera stays on, and the player and control canvas stay hidden,
    /// until OffAnim swaps them.
    /// </summary>
    void Awake()
    {
        GMInstance = this;
        StartCam.SetActive(true);
        Player.SetActive(false);
        C1.gameObject.SetActive(false);
        LevelNo = PlayerPrefs.GetInt("LoadLevelNo");// Load
        UnlockLevel = PlayerPrefs.GetInt("UnlockLevel");
    }

    /// <summary>
    /// a1 is replaced by this object's own AudioSource, whatever the Inspector held. A stored sound
    /// value of 0, or no value, leaves all three sources audible; any other value mutes them.
    /// LevelOn must run before the camera is placed, because it chooses SelectedCamPos.
    /// </summary>
    void Start()
    {
        a1 = gameObject.GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("sound") == 0)
        {
            a1.mute = false;
            BG.mute = false;
            Wind.mute = false;
        }
        else
        {
            a1.mute = true;
            BG.mute = true;
            Wind.mute = true;
        }
        
        OpenObject.gameObject.SetActive(false);
        LevelOn();
        StartCam.transform.position = SelectedCamPos.position;
        StartCam.transform.rotation = SelectedCamPos.rotation;
        StartCoroutine(OffAnim());
    }
     
    /// <summary>
    /// The win check runs on every frame while both GameWin and UnlockTheDoor are set. Progress is
    /// raised only when the finished level is the newest unlocked one: with LevelNo 2 and
    /// UnlockLevel 2, UnlockLevel becomes 3 and is saved. After that the two values differ, so
    /// later frames only start WinGame.
    /// </summary>
    void Update()
    {
        // Forces a full garbage collection on every 60th frame.
        if ((Time.frameCount % 60) == 0) // For garbage collector
        {
            System.GC.Collect();
        }

        if (IsGameOver == true)
        {
            StartCoroutine(Gameover());
        }
        if ((GameWin == true) && (UnlockTheDoor == true))
        {
            if (LevelNo == UnlockLevel)
            {
                UnlockLevel++;
                PlayerPrefs.SetInt("UnlockLevel", UnlockLevel);

                StartCoroutine(WinGame());
            }
            else
            {
                StartCoroutine(WinGame());
            }
        }
    }
    #region --Button Command--

    /// <summary>
    /// These handlers forward to the ObjectOpenClose on OpenObj, PickedObj or BadObj, so that field
    /// must reference an object carrying the component when its button is pressed.
    /// </summary>
    public void OpenObjectFun()
    {
        OpenObj.GetComponent<ObjectOpenClose>().CheckBool();
    }
    public void PickUpObj()
    {
        OpenObj.GetComponent<ObjectOpenClose>().PickUpObj();
    }
    public void DropObj()
    {
        PickedObj.GetComponent<ObjectOpenClose>().DropObj();
    }
    /// <summary>
    /// A timeScale of 0 halts scaled time, so physics and WaitForSeconds waits stop until ResumeB
    /// sets it back to 1.
    /// </summary>
    public void PauseB()
    {
        a1.PlayOneShot(ButtonSound);
        PauseI.gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    public void ResumeB()
    {
        a1.PlayOneShot(ButtonSound);
        Time.timeScale = 1;
        PauseI.gameObject.SetActive(false);
    }
    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is set back to 1 first; without
    /// this the reloaded level would start frozen.
    /// </summary>
    public void RestartB()
    {
        a1.PlayOneShot(ButtonSound);
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Stores IsNext 0 before loading scene index 0. NewLevel stores 1 instead, so the saved value
    /// records which of the two buttons was used.
    /// </summary>
    public void Home()
    {
        a1.PlayOneShot(ButtonSound);
        IsNext = 0;
        PlayerPrefs.SetInt("IsNext", IsNext);
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    public void NewLevel()
    {
        a1.PlayOneShot(ButtonSound);
        Time.timeScale = 1;
        IsNext = 1;
        PlayerPrefs.SetInt("IsNext", IsNext);
        Application.LoadLevel(0);
    }
    public void BadDownB()
    {
        BadObj.GetComponent<ObjectOpenClose>().BadDown();
    }
    #endregion
    /// <summary>
    /// Intro timeline in scaled time. After 16 s the player takes the pose of the intro camera's
    /// first child, and the selected enemy and the controls appear. The leave-house text then shows
    /// from 18 s to 20.5 s.
    /// </summary>
    IEnumerator OffAnim()
    {
        yield return new WaitForSeconds(16f);
        Player.transform.position = StartCam.transform.GetChild(0).position;
        Player.transform.rotation = StartCam.transform.GetChild(0).rotation;
        Player.SetActive(true);
        SelectedGranny.SetActive(true);
        StartCam.SetActive(false);
        C1.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        LeaveHouseText.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        LeaveHouseText.gameObject.SetActive(false);
    }
    /// <summary>
    /// After 1 s this shows the controls canvas, makes the Rotate touchpad image transparent
    /// through its zero alpha, shows the game-over image and freezes time.
    /// </summary>
    IEnumerator Gameover()
    {
        yield return new WaitForSeconds(1f);
        C1.gameObject.SetActive(true);
        //CHANGE IMAGE 
        Rotate.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        GameOver.gameObject.SetActive(true);
        Time.timeScale = 0f;
    }
    IEnumerator WinGame()
    {
        yield return new WaitForSeconds(1f);
        WinI.gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Takes each level slot from the matching child of LevelSelect, so LevelSelect needs at least
    /// Levels.Length children. Only the slot equal to LevelNo is activated and supplies the camera
    /// pose, enemy and door count; every other slot is deactivated.
    /// </summary>
    public void LevelOn()
    {
        for (i = 0; i < Levels.Length; i++)
        {
            if (LevelNo == i)
            {
                LcNo = i;
                Levels[i] = LevelSelect.transform.GetChild(i).gameObject;
                Levels[i].SetActive(true);
                SelectedCamPos = CamAnimPos[i];
                SelectedLevel = Levels[i];
                SelectedGranny = Granny[i];
                SelectedCount = DoorUnlockCount[i];
                // LevelNo 0 to 3 use the sets numbered one higher, and LevelNo 6 and 7 use sets 5
                // and 6. For example, LevelNo 6 uses Locks_Level_5.
                if (LevelNo == 0)
                {
                    // Locks refers to the same array as Locks_Level_1, and AllObj to the same
                    // list, so changes through either name show in both.
                    Locks = Locks_Level_1;
                    AllObj = AllObj_Level_1;
                }
                else if (LevelNo == 1)
                {
                    Locks = Locks_Level_2;
                    AllObj = AllObj_Level_2;
                }
                else if (LevelNo == 2)
                {
                    Locks = Locks_Level_3;
                    AllObj = AllObj_Level_3;
                }
                else if (LevelNo == 3)
                {
                    Locks = Locks_Level_4;
                    AllObj = AllObj_Level_4;
                }
                else if (LevelNo == 6) 
                {
                    Locks = Locks_Level_5;
                    AllObj = AllObj_Level_5;
                }
                else if (LevelNo == 7)
                {
                    Locks = Locks_Level_6;
                    AllObj = AllObj_Level_6; 
                }
            }
            else
            {
                Levels[i] = LevelSelect.transform.GetChild(i).gameObject;
                Levels[i].SetActive(false);
            }
        }
    }
}
