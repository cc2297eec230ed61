/*
 * Ending trigger: the player or a car entering it sets GameManager.GameWin, and for a car its
 * first child is unparented first.
 */
using UnityEngine;

public class Win : MonoBehaviour
{

    void Start()
    {

    }

    public void OnTriggerEnter(Collider P)
    {
        if (P.gameObject.tag == "Player")
        {
            GameManager.GMInstance.GameWin = true;

        }
        else if (P.gameObject.tag == "Car")
        {
            P.transform.GetChild(0).parent = null;
            GameManager.GMInstance.GameWin = true;
        }
    }
}
