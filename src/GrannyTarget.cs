/*
 * Drives an enemy on a NavMesh. It wanders between random Targets at speed 1, follows a heard
 * noise, or chases the player at speed 4, choosing among these each frame from flags held on
 * GameManager.GMInstance. This script both reads and sets IsHear, IsChase and IsDetectInRange, so
 * together those flags form the enemy's state. Collision callbacks keep floor flags, which are
 * compared with the Player component's own flags before the player can be detected. Closing in on
 * the player starts AttackPlayer, which finally sets IsGameOver for GameManager to act on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI; 

public class GrannyTarget : MonoBehaviour
{
    public Transform[] Targets;
    public Transform SelectedTarget;
    public Transform Player;

    public GameObject Door;

    NavMeshAgent Agent;

    /// <summary>
    /// Stops the laugh and the retarget from repeating while the enemy stands at a wander target;
    /// SelectTarget clears it.
    /// </summary>
    public bool ischange = false;
    /// <summary>
    /// PreR holds the previous wander index and R the current one.
    /// </summary>
    public int PreR;
    public int R;

    public bool Wander;
    public bool Walk;
    public bool Attack;

    public AudioSource a;
    public AudioClip Laugh;
    public AudioClip FootStep;
    public AudioClip GrannyAttack;
    public AudioClip PlayerDetectSound;

    /// <summary>
    /// Distances in world units. A layer 8 player within DetectMaxRange can be spotted while the
    /// enemy wanders; within DetectMinRange the spotting counts as in range.
    /// </summary>
    public int DetectMaxRange;
    public int DetectMinRange;

    public bool UpFloor;
    public bool DownFloor;
    public bool Stare;
    
    /// <summary>
    /// The Agent must be fetched before SelectTarget, which sets its destination.
    /// </summary>
    void Start()
    {
        a = gameObject.GetComponent<AudioSource>();
        Agent = GetComponent<NavMeshAgent>();
        SelectTarget();
    }

    void Update()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.GetChild(0).position, fwd, Color.red);
        // Casts 2 units forward from the first child. A hit collider tagged Door must carry
        // ObjectOpenClose, and CheckBool is called on it only while its IsOpen is false.
        if (Physics.Raycast(transform.GetChild(0).position, fwd, out hit, 2))
        {
            if (hit.collider.tag == "Door")
            {
                if (hit.collider.gameObject.GetComponent<ObjectOpenClose>().IsOpen == false)
                {
                    hit.collider.gameObject.GetComponent<ObjectOpenClose>().CheckBool();
                }
            }
        }

        // Footsteps loop by restarting the clip whenever the source has stopped; whenever Walk is
        // false the source is stopped.
        if (Walk == true)
        {
            if (a.isPlaying == false)
            {
                a.clip = FootStep;
                a.Play();
            }

        }
        else
        {
            a.Stop();
        }

        // The branches are tried in priority order: chase, then hearing, then wandering. None of
        // them runs once IsGameOver is set.
        if (GameManager.GMInstance.IsGameOver == false)
        {
            if (GameManager.GMInstance.IsChase == true)
            {
                SelectedTarget = GameManager.GMInstance.ChaseTarget.transform;
                // Within 2.5 units the chase ends: either the attack starts, once, or the
                // player is dropped.
                if (Vector3.Distance(transform.position, SelectedTarget.position) < 2.5)
                {

                    // With IsDetectInRange set, a player on layer 8 or 9 is attacked. Without it,
                    // layer 9 ends the chase and layer 8 is still attacked. The Attack flag keeps
                    // the attack from starting a second time.
                    if (GameManager.GMInstance.IsDetectInRange == true)
                    {
                        if ((Player.gameObject.layer == 8 || Player.gameObject.layer == 9) && Attack == false)
                        {
                            Attack = true;
                            // Hides the target's first child, shows this enemy's third child, and
                            // puts the hidden child back at local position (0, 1.22, 0).
                            SelectedTarget.GetChild(0).gameObject.SetActive(false);
                            transform.GetChild(2).gameObject.SetActive(true);

                            GameManager.GMInstance.IsHear = false;
                            SelectedTarget.GetChild(0).localPosition = new Vector3(0f, 1.22f, 0f);
                            Walk = false;
                            GameManager.GMInstance.a1.PlayOneShot(GrannyAttack);
                            gameObject.GetComponent<Animator>().SetBool("Walk", false);
                            StartCoroutine(AttackPlayer()); 
                        }
                    }
                    else if (GameManager.GMInstance.IsDetectInRange == false && Player.gameObject.layer == 9)
                    {
                        Walk = false;
                        gameObject.GetComponent<Animator>().SetBool("Walk", false);
                        GameManager.GMInstance.IsChase = false;
                        // Wander makes the wander branch draw a fresh target on a later frame,
                        // once IsHear is also false.
                        Wander = true;
                        GameManager.GMInstance.a1.Stop();
                    }
                    else if (GameManager.GMInstance.IsDetectInRange == false && Player.gameObject.layer == 8 && Attack == false)
                    {
                        Attack = true;
                        SelectedTarget.GetChild(0).gameObject.SetActive(false);
                        transform.GetChild(2).gameObject.SetActive(true);

                        GameManager.GMInstance.IsHear = false;
                        SelectedTarget.GetChild(0).localPosition = new Vector3(0f, 1.22f, 0f);
                        Walk = false;
                        GameManager.GMInstance.a1.PlayOneShot(GrannyAttack);
                        gameObject.GetComponent<Animator>().SetBool("Walk", false);
                        StartCoroutine(AttackPlayer());
                    }
                }
                else
                {
                    // Outside 2.5 units the agent re-aims at the target on every frame at speed 4.
                    // The detection sound on GameManager's a1 is restarted whenever it ends.
                    Walk = true;
                    Agent.SetDestination(SelectedTarget.position);
                    gameObject.GetComponent<Animator>().SetBool("Walk", true);
                    Agent.speed = 4f;
                    if (GameManager.GMInstance.a1.isPlaying == false)
                    {
                        GameManager.GMInstance.a1.clip = PlayerDetectSound;
                        GameManager.GMInstance.a1.Play();
                    }
                }
            }
            else if (GameManager.GMInstance.IsHear == true)
            {
                SelectedTarget = GameManager.GMInstance.HearTarget.transform;
                Agent.SetDestination(SelectedTarget.position);
                Walk = true;
                gameObject.GetComponent<Animator>().SetBool("Walk", true);

                // The last two terms let this pass whenever the player's DownFloor or Stare is
                // set, whatever this enemy's own flags. Otherwise it needs both on UpFloor, both
                // on DownFloor, or this enemy on Stare while the player is on UpFloor.
                if ((DownFloor == true && Player.GetComponent<Player>().DownFloor == true) || (UpFloor == true && Player.GetComponent<Player>().UpFloor == true) || (Stare == true && Player.GetComponent<Player>().UpFloor == true) || Player.GetComponent<Player>().DownFloor || Player.GetComponent<Player>().Stare)
                {
                    // Layer 9 is detected at any distance, layer 8 only within DetectMinRange.
                    // With DetectMinRange 5 and a layer 8 player at 7 units, this test fails and
                    // the next branch starts a chase with IsDetectInRange false.
                    if ((Vector3.Distance(transform.position, Player.position) <= DetectMinRange && Player.gameObject.layer == 8) || (Player.gameObject.layer == 9))
                    {
                        GameManager.GMInstance.IsDetectInRange = true;
                        GameManager.GMInstance.IsChase = true;
                        if (GameManager.GMInstance.a1.isPlaying == false)
                        {
                            GameManager.GMInstance.a1.clip = PlayerDetectSound;
                            GameManager.GMInstance.a1.Play();
                        }
                        GameManager.GMInstance.IsHear = false;
                        GameManager.GMInstance.ChaseTarget = Player.gameObject;
                        Agent.speed = 4f;
                    }
                    else if (Player.gameObject.layer == 8)
                    {
                        GameManager.GMInstance.IsDetectInRange = false;
                        GameManager.GMInstance.IsChase = true;
                        GameManager.GMInstance.IsHear = false;
                        if (GameManager.GMInstance.a1.isPlaying == false)
                        {
                            GameManager.GMInstance.a1.clip = PlayerDetectSound;
                            GameManager.GMInstance.a1.Play();
                        }
                        GameManager.GMInstance.ChaseTarget = Player.gameObject;
                        Agent.speed = 4f;
                    }
                }
                else if (Vector3.Distance(transform.position, SelectedTarget.position) <= 2)
                {
                    GameManager.GMInstance.IsHear = false;
                }
            }
            else if (GameManager.GMInstance.IsHear == false && GameManager.GMInstance.IsChase == false && GameManager.GMInstance.IsDetectInRange == false)
            {
                // On arriving within 1 unit of the wander target, the enemy laughs once and stops,
                // and ChangeTarget picks the next target 3 s later.
                if (Vector3.Distance(transform.position, SelectedTarget.position) <= 1f)
                {
                    if (ischange == false)
                    {
                        ischange = true;
                        a.PlayOneShot(Laugh);
                        Walk = false;
                        gameObject.GetComponent<Animator>().SetBool("Walk", false);
                        StartCoroutine(ChangeTarget());
                    }

                }
                else if (Vector3.Distance(transform.position, Player.position) < DetectMaxRange && Player.gameObject.layer == 8)
                {
                    if (Door.GetComponent<ObjectOpenClose>().IsOpen == true)
                    {
                        if ((DownFloor == true && Player.GetComponent<Player>().DownFloor == true) || (UpFloor == true && Player.GetComponent<Player>().UpFloor == true) || (Stare == true && Player.GetComponent<Player>().UpFloor == true) || Player.GetComponent<Player>().DownFloor || Player.GetComponent<Player>().Stare)
                        {
                            if ((Vector3.Distance(transform.position, Player.position) <= DetectMinRange && Player.gameObject.layer == 8) || (Player.gameObject.layer == 9))
                            {
                                GameManager.GMInstance.IsDetectInRange = true;
                                GameManager.GMInstance.IsChase = true;
                                if (GameManager.GMInstance.a1.isPlaying == false)
                                {
                                    GameManager.GMInstance.a1.clip = PlayerDetectSound;
                                    GameManager.GMInstance.a1.Play();
                                }
                                GameManager.GMInstance.ChaseTarget = Player.gameObject;
                                Agent.speed = 4f;
                            }
                            else if (Player.gameObject.layer == 8)
                            {
                                GameManager.GMInstance.IsDetectInRange = false;
                                GameManager.GMInstance.IsChase = true;
                                if (GameManager.GMInstance.a1.isPlaying == false)
                                {
                                    GameManager.GMInstance.a1.clip = PlayerDetectSound;
                                    GameManager.GMInstance.a1.Play();
                                }
                                GameManager.GMInstance.ChaseTarget = Player.gameObject;
                                Agent.speed = 4f;
                            }
                        }
                    }
                }
                else if (Wander == true)
                {
                    Wander = false;
                    SelectTarget();
                }
            }
        }
    }
    /// <summary>
    /// Sets a new wander destination at speed 1, a quarter of the chase speed, and clears ischange
    /// so the next arrival can laugh again.
    /// </summary>
    public void SelectTarget()
    {
        // A draw that repeats the last target is drawn once more, so a repeat is still possible;
        // Targets must not be empty.
        R = Random.Range(0, Targets.Length);
        if (PreR == R)
        {
            R = Random.Range(0, Targets.Length);
        }
        PreR = R;
        SelectedTarget = Targets[R];
        Agent.SetDestination(SelectedTarget.position);
        Walk = true;
        gameObject.GetComponent<Animator>().SetBool("Walk", true);
        Agent.speed = 1f;
        ischange = false;
    }
    IEnumerator ChangeTarget()
    {
        yield return new WaitForSeconds(3f);
        SelectTarget();
    }
    /// <summary>
    /// Attack timeline in scaled time. At 0.8 s the blood overlay shows. At 1.0 s the enemy's third
    /// child starts obeying physics and the Pause, BadDown, BadUp and Drop buttons are hidden. At
    /// 2.2 s the chase flags are cleared and IsGameOver is set, and GameManager.Update turns that
    /// into the game-over screen.
    /// </summary>
    IEnumerator AttackPlayer()
    {
        yield return new WaitForSeconds(0.8f);
        GameManager.GMInstance.Blood.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(2).gameObject.GetComponent<Rigidbody>().isKinematic = false;
        GameManager.GMInstance.Pause.gameObject.SetActive(false);
        GameManager.GMInstance.BadDown.gameObject.SetActive(false);
        GameManager.GMInstance.BadUp.gameObject.SetActive(false);
        GameManager.GMInstance.Drop.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.2f);
        GameManager.GMInstance.IsChase = false;
        GameManager.GMInstance.IsDetectInRange = false;
        GameManager.GMInstance.IsGameOver = true;
    }
    #region --RayCheck--
    /// <summary>
    /// Enter and Stay set the flag matching the tag that is touched, and Exit clears it. Because
    /// Stay sets the flag again on each physics step, leaving one Floor collider while still
    /// touching another clears DownFloor only briefly.
    /// </summary>
    public void OnCollisionEnter(Collision D)
    {
        if (D.gameObject.tag == "Floor")
        {
            DownFloor = true;
        }
        else if (D.gameObject.tag == "UpFloor")
        {
            UpFloor = true;
        }
        else if (D.gameObject.tag == "Stare")
        {
            Stare = true;
        }
    }
    public void OnCollisionStay(Collision D)
    {
        if (D.gameObject.tag == "Floor")
        {
            DownFloor = true;
        }
        else if (D.gameObject.tag == "UpFloor")
        {
            UpFloor = true;
        }
        else if (D.gameObject.tag == "Stare")
        {
            Stare = true;
        }
    }
    public void OnCollisionExit(Collision D)
    {
        if (D.gameObject.tag == "Floor")
        {
            DownFloor = false;
        }
        else if (D.gameObject.tag == "UpFloor")
        {
            UpFloor = false;
        }
        else if(D.gameObject.tag == "Stare")
        {
            Stare = false;
        }
    }
    #endregion
}
