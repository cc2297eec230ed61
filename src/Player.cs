/*
 * Each frame casts a ray of up to 5 units from the screen centre and, by the hit collider's tag,
 * shows or hides GameManager's open prompt, pickup button, ring, name label and hint, storing the
 * target in OpenObj. Each tag has its own distance window measured from this transform. The main
 * door, locker and car also need GameManager state: DoorUnlock equal to SelectedCount, LockerKey,
 * or CarKey. Trigger events show the bed buttons and hand the camera to the bed's ObjectOpenClose,
 * and collisions track which floor tag is touched.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    [Header("====Camera====")]
    public Camera Cam;


    public bool UpFloor,DownFloor,Stare;

    void Start()
    {

    }
    void Update()
    {

        // Screen.width / 2 is integer division, so on a screen 1081 pixels wide the ray starts at
        // x 540.
        Ray ray = Cam.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));

        // This debug line runs 2 units along this transform's forward, not along the cast ray, and
        // only the editor draws it.
        Debug.DrawRay(Cam.transform.position, transform.forward * 2, Color.red);

        RaycastHit hit;

        // With no hit within 5 units, every prompt keeps its current state. Only a hit on a tag
        // not listed below reaches the final else that clears them.
        if (Physics.Raycast(ray, out hit, 5))
        {
            if (hit.collider.tag == "Door")
            {
                // Doors open from anywhere closer than 2.5 units. Table doors, the main door, the
                // locker and the car need a distance strictly between 2 and 2.5, so at 1.9 units
                // the prompt hides.
                if (Vector3.Distance(transform.position, hit.collider.transform.position) <2.5f)
                {
                    GameManager.GMInstance.OpenObject.gameObject.SetActive(true);
                    GameManager.GMInstance.OpenObj = hit.collider.gameObject;
                }
                else
                {
                    GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                }
            }
            else if (hit.collider.tag == "TableDoor")
            {
                if (Vector3.Distance(transform.position, hit.collider.transform.position) > 2f && Vector3.Distance(transform.position, hit.collider.transform.position) <2.5f)
                {
                    GameManager.GMInstance.OpenObject.gameObject.SetActive(true);
                    GameManager.GMInstance.OpenObj = hit.collider.gameObject;
                }
                else
                {
                    GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                }
            }
            else if (hit.collider.tag == "PickUp")
            {
                // Pickups use a narrow window between 1.5 and 1.8 units. At 1.6 units the button,
                // the ring and the collider's name all appear.
                if (Vector3.Distance(transform.position, hit.collider.transform.position) > 1.5f && Vector3.Distance(transform.position, hit.collider.transform.position) <1.8f)
                {
                    GameManager.GMInstance.PickUpObjB.gameObject.SetActive(true);
                    GameManager.GMInstance.OpenObj = hit.collider.gameObject;
                    GameManager.GMInstance.Ring.gameObject.SetActive(true);
                    GameManager.GMInstance.AllObjectName.text = hit.collider.name;
                    GameManager.GMInstance.AllObjectName.gameObject.SetActive(true);
                }
                else
                {
                    GameManager.GMInstance.PickUpObjB.gameObject.SetActive(false);
                    GameManager.GMInstance.Ring.gameObject.SetActive(false);
                    GameManager.GMInstance.AllObjectName.gameObject.SetActive(false);
                }
            }
            else if (hit.collider.tag == "MainDoor")
            {
                // The prompt is considered only once DoorUnlock, raised by
                // ObjectOpenClose.DropObj, equals SelectedCount.
                if (GameManager.GMInstance.DoorUnlock == GameManager.GMInstance.SelectedCount)
                {
                    if (Vector3.Distance(transform.position, hit.collider.transform.position) > 2f && Vector3.Distance(transform.position, hit.collider.transform.position) <2.5f)
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(true);
                        GameManager.GMInstance.OpenObj = hit.collider.gameObject;
                        // UnlockTheDoor is set as soon as the prompt shows, before the open button
                        // is pressed.
                        GameManager.GMInstance.UnlockTheDoor = true;
                    }
                    else
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                    }
                }
            }
            else if (hit.collider.tag == "Locker")
            {
                if (GameManager.GMInstance.LockerKey == true)
                {
                    if (Vector3.Distance(transform.position, hit.collider.transform.position) > 2f && Vector3.Distance(transform.position, hit.collider.transform.position) <2.5f)
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(true);
                        GameManager.GMInstance.OpenObj = hit.collider.gameObject;
                    }
                    else
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                    }
                }
                else
                {                    
                    // This hint stays shown until the ray hits a collider whose tag falls to the
                    // final else branch.
                    GameManager.GMInstance.HintText.text="Find Locker Key To Unlock Locker";
                    GameManager.GMInstance.HintText.gameObject.SetActive(true);
                }
            }
            else if (hit.collider.tag == "Car")
            {
                // Only the car key, once picked up, enables the car prompt.
                if (GameManager.GMInstance.CarKey == true)
                {
                    if (Vector3.Distance(transform.position, hit.collider.transform.position) > 2f && Vector3.Distance(transform.position, hit.collider.transform.position) <2.5f)
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(true);
                        GameManager.GMInstance.OpenObj = hit.collider.gameObject;                        
                    }
                    else
                    {
                        GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
                GameManager.GMInstance.PickUpObjB.gameObject.SetActive(false);
                GameManager.GMInstance.Ring.gameObject.SetActive(false);
                GameManager.GMInstance.AllObjectName.gameObject.SetActive(false);
                GameManager.GMInstance.HintText.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Disables this object's Animator 10 seconds after the coroutine starts.
    /// </summary>
    IEnumerator OffAnim()
    {
        yield return new WaitForSeconds(10f);
        gameObject.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Hides the hint text 1 second after the coroutine starts.
    /// </summary>
    IEnumerator OffHint()
    {
        yield return new WaitForSeconds(1f);
        GameManager.GMInstance.HintText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entering a bed trigger hands the camera to the bed's ObjectOpenClose.BadDown. Any other
    /// trigger hides both bed buttons.
    /// </summary>
    public void OnTriggerEnter(Collider B)
    {
        if (B.gameObject.tag == "Bad")
        {
            GameManager.GMInstance.BadDown.gameObject.SetActive(true);
            GameManager.GMInstance.BadUp.gameObject.SetActive(false);
            B.GetComponent<ObjectOpenClose>().MainCam = Cam.gameObject;
            GameManager.GMInstance.BadObj = B.gameObject;
        }
        else
        {
            GameManager.GMInstance.BadDown.gameObject.SetActive(false);
            GameManager.GMInstance.BadUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaving a bed hides only BadDown, and BadUp keeps whatever state BadDown left it in.
    /// </summary>
    public void OnTriggerExit(Collider B)
    {
        if (B.gameObject.tag == "Bad")
        {
            GameManager.GMInstance.BadDown.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each tag sets its own flag, and only an exit from that same tag clears it, so two flags can
    /// be true at once while touching two surfaces.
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
        else if (D.gameObject.tag == "Stare")
        {
            Stare = false;
        }
    }
}
