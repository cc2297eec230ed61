/*
 * Drives one interactive prop through the shared GameManager.GMInstance. Doors and cars toggle
 * open and closed through Animator bools, beds move the camera to a hiding spot, and portable
 * objects are picked up, held at a point and dropped. PickUpObj sets GameManager's PickedObj,
 * ObjPoint and key flags, and CheckBool later releases a held key when it opens the matching
 * locker or car. DropObj near the matching lock counts an unlock, removes the tool from AllObj and
 * schedules a hint for the next tool. IsOpen, IsDown and IsDrop record which half of each toggle
 * runs next.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ObjectOpenClose : MonoBehaviour
{

    /// <summary>
    /// IsOpen picks the branch CheckBool takes, and IsDown picks the branch BadDown takes.
    /// </summary>
    public bool
    IsOpen,
    IsDown;

    public Vector3 Pos;
    public Quaternion Rot;

    /// <summary>
    /// PickUpObj copies this into GameManager.ObjPoint, then snaps the object to it and parents the
    /// object under it.
    /// </summary>
    public GameObject PosPoint;

    public AudioClip DoorOpen;
    public AudioClip DoorCLose;
    public AudioClip PickUp;
    public AudioClip Drop;
    public int Id;

    /// <summary>
    /// This material goes on the lock when a tool named "Cutting Plier " or "Code" is dropped near
    /// it.
    /// </summary>
    public Material Red;
    /// <summary>
    /// True while held. PickUpObj does nothing while it is set, and DropObj or key use on a locker
    /// or car clears it.
    /// </summary>
    public bool IsDrop;

    /// <summary>
    /// MainCam is the camera BadDown moves, and CamPos is where that camera returns when leaving
    /// the bed.
    /// </summary>
    public GameObject MainCam, CamPos;

    private void Start()
    {
        
    }

    /// <summary>
    /// Flips between open and closed. Each call sets both the Open and Close bools, so they are
    /// never true together. Opening also releases a held matching key and, for a Car-tagged object,
    /// starts EnterCar.
    /// </summary>
    public void CheckBool()
    {
        GameManager.GMInstance.a1.PlayOneShot(GameManager.GMInstance.ButtonSound);
        if (IsOpen == false)
        {
            gameObject.GetComponent<Animator>().SetBool("Open", true);
            gameObject.GetComponent<Animator>().SetBool("Close", false);
            GameManager.GMInstance.a1.PlayOneShot(DoorOpen);
            if (GameManager.GMInstance.PickedObj!=null)
            {
                // Only the held locker key used on the Locker-tagged object, or the car key used on
                // the car, is released back to physics. Clearing LockerKey makes Player show the
                // locker hint again.
                if (GameManager.GMInstance.PickedObj.name == "Locker" && gameObject.tag == "Locker")
                {
                    GameManager.GMInstance.PickedObj.GetComponent<Rigidbody>().isKinematic = false;
                    GameManager.GMInstance.PickedObj.transform.parent = null;
                    GameManager.GMInstance.PickedObj.GetComponent<ObjectOpenClose>().IsDrop = false;
                    GameManager.GMInstance.LockerKey = false;
                }
                else if (GameManager.GMInstance.PickedObj.name == "CarKey" && gameObject.tag == "Car")
                {
                    GameManager.GMInstance.PickedObj.GetComponent<Rigidbody>().isKinematic = false;
                    GameManager.GMInstance.PickedObj.transform.parent = null;
                    GameManager.GMInstance.PickedObj.GetComponent<ObjectOpenClose>().IsDrop = false;
                }
                
            }
            // The car switch-over waits 1 second in EnterCar so the open animation can play first.
            if (gameObject.tag == "Car")
            {
                StartCoroutine(EnterCar());
                
                
            }
            IsOpen = true;
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("Open", false);
            gameObject.GetComponent<Animator>().SetBool("Close", true);
            GameManager.GMInstance.a1.PlayOneShot(DoorCLose);
            IsOpen = false;
        }
    }

    /// <summary>
    /// Toggles hiding under a bed. MainCam must be the camera here, which Player.OnTriggerEnter
    /// sets on entering a "Bad" trigger, and its parent must carry the Rigidbody.
    /// </summary>
    public void BadDown()
    {
        GameManager.GMInstance.a1.PlayOneShot(GameManager.GMInstance.ButtonSound);
        if (IsDown == false)
        {
            // While hidden, the camera's parent moves to layer 9 and its Rigidbody turns
            // kinematic, so physics cannot shift it from the bed's first child. Leaving restores
            // layer 8.
            MainCam.transform.parent.gameObject.layer = 9;
            MainCam.transform.position = transform.GetChild(0).position;
            MainCam.transform.rotation = transform.GetChild(0).rotation;
            MainCam.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
            
            // Only BadUp stays visible while hidden, and the walk and rotate controls are switched
            // off until the player gets up.
            GameManager.GMInstance.BadDown.gameObject.SetActive(false);

            GameManager.GMInstance.PlayerWalk.gameObject.SetActive(false);
            GameManager.GMInstance.Rotate.gameObject.SetActive(false);

            GameManager.GMInstance.BadUp.gameObject.SetActive(true);
            IsDown = true;
        }
        else
        {
            MainCam.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
            MainCam.transform.parent.gameObject.layer = 8;
            MainCam.transform.position = CamPos.transform.position;
            MainCam.transform.rotation = CamPos.transform.rotation;

            GameManager.GMInstance.PlayerWalk.gameObject.SetActive(true);
            GameManager.GMInstance.Rotate.gameObject.SetActive(true);
            // Alpha is 0, so the rotate control comes back fully transparent.
            GameManager.GMInstance.Rotate.GetComponent<Image>().color = new Color(255, 255, 255, 0);

            GameManager.GMInstance.BadDown.gameObject.SetActive(true);
            
            GameManager.GMInstance.BadUp.gameObject.SetActive(false);
            IsDown = false;
        }
    }

    /// <summary>
    /// Does nothing while IsDrop is set, so a held object cannot be picked up twice.
    /// </summary>
    public void PickUpObj()
    {
        if (IsDrop == false)
        {
            GameManager.GMInstance.a1.PlayOneShot(GameManager.GMInstance.ButtonSound);
            GameManager.GMInstance.a1.PlayOneShot(PickUp);
            // Kinematic, so physics stops moving the object while it rides under the hold point.
            transform.GetComponent<Rigidbody>().isKinematic = true;
            GameManager.GMInstance.ObjPoint = PosPoint;
            transform.position = GameManager.GMInstance.ObjPoint.transform.position;
            transform.rotation = GameManager.GMInstance.ObjPoint.transform.rotation;
            transform.SetParent(GameManager.GMInstance.ObjPoint.transform);

            GameManager.GMInstance.PickedObj = this.gameObject;
            

            if (gameObject.name=="Locker")
            {
                GameManager.GMInstance.LockerKey = true;
            }
            else if (gameObject.name == "CarKey")
            {
                GameManager.GMInstance.CarKey = true;
            }
            // The locker key and car key hide the Drop button, so they leave the hand only through
            // CheckBool on their locker or car.
            if (gameObject.name == "Locker" || gameObject.name == "CarKey")
            {
                GameManager.GMInstance.Drop.gameObject.SetActive(false);
            }
            else
            {
                GameManager.GMInstance.Drop.gameObject.SetActive(true);
            }
            IsDrop = true;
        }
            

    }

    public void DropObj()
    {
        GameManager.GMInstance.a1.PlayOneShot(GameManager.GMInstance.ButtonSound);
        
        // Finds the Locks entry whose name equals this object's name and makes it
        // GameManager.Unlock. With no match, Unlock keeps its previous value.
        for (int i = 0; i < GameManager.GMInstance.Locks.Length; i++)
        {
            if (gameObject.name == GameManager.GMInstance.Locks[i].name)
            {
                GameManager.GMInstance.Unlock = GameManager.GMInstance.Locks[i];
            }
        }
        // Within 3 units of that lock, the tool is used on it. Farther away, the object is simply
        // released where it is.
        if (Vector3.Distance(transform.position, GameManager.GMInstance.Unlock.transform.position) <= 3)
        {
            // Names are compared exactly, including the trailing space in "Cutting Plier ". These
            // two tools turn the lock red and swap its first child for its second. Any other tool
            // frees the lock's physics and pushes it along this object's forward axis.
            if (gameObject.name == "Cutting Plier " || gameObject.name == "Code")
            {
                GameManager.GMInstance.Unlock.GetComponent<MeshRenderer>().material = Red;
                GameManager.GMInstance.Unlock.transform.GetChild(0).gameObject.SetActive(false);
                GameManager.GMInstance.Unlock.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                GameManager.GMInstance.Unlock.GetComponent<Rigidbody>().isKinematic = false;
                GameManager.GMInstance.Unlock.GetComponent<Rigidbody>().AddForce(transform.forward * 2);
            }
            
            GameManager.GMInstance.a1.PlayOneShot(Drop);
            GameManager.GMInstance.IsHear = true;
            // Both branches set IsHear and point HearTarget at this object, so every drop updates
            // them, used on a lock or not.
            GameManager.GMInstance.HearTarget = this.gameObject;
            // Only the first use counts the lock, removes the tool from AllObj and shows the next
            // hint. Player opens the main door once this count equals SelectedCount.
            if (GameManager.GMInstance.AllObj.Contains(this.gameObject))
            {
                GameManager.GMInstance.DoorUnlock++;
                GameManager.GMInstance.AllObj.Remove(this.gameObject);
                StartCoroutine(ShowNextHint());
            }
            // DropF delays the release by 1 second, while the far branch releases at once.
            StartCoroutine(DropF());
            

        }
        else
        {
            GameManager.GMInstance.a1.PlayOneShot(Drop);
            GameManager.GMInstance.IsHear = true;
            GameManager.GMInstance.HearTarget = this.gameObject;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.transform.parent = null;
            GameManager.GMInstance.Drop.gameObject.SetActive(false);
        }
        // Cleared on both paths so the object can be picked up again.
        IsDrop = false;
    }

    /// <summary>
    /// After 1 second, restores physics, unparents the object from the hold point and hides the
    /// Drop button.
    /// </summary>
    IEnumerator DropF()
    {
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.transform.parent = null;
        GameManager.GMInstance.Drop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 2 seconds, then shows the name of the first remaining tool in AllObj for 2 seconds.
    /// After the last tool is used, Count is 0 and no hint appears.
    /// </summary>
    IEnumerator ShowNextHint()
    {
        yield return new WaitForSeconds(2f);
        if (GameManager.GMInstance.AllObj.Count == 0)
        {
            yield break;
        }
        GameManager.GMInstance.FindName = GameManager.GMInstance.AllObj[0].name;
        GameManager.GMInstance.HintText.text = "Find " + GameManager.GMInstance.FindName + " To Unlock Door";
        GameManager.GMInstance.HintText.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        GameManager.GMInstance.HintText.gameObject.SetActive(false);
    }

    /// <summary>
    /// After 1 second, turns off the player camera, sets UnlockTheDoor, hides the open prompt and
    /// enables this object's first child.
    /// </summary>
    IEnumerator EnterCar()
    {
        yield return new WaitForSeconds(1f);
        MainCam.SetActive(false);
        GameManager.GMInstance.UnlockTheDoor = true;
        GameManager.GMInstance.OpenObject.gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
