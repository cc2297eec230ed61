/*
 * Shows level-select entries as locked or unlocked from the saved UnlockLevel, pairing the i-th
 * child of Lock with the i-th child of Unlock.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockUnlockScript : MonoBehaviour
{
    public GameObject Lock;
    public GameObject Unlock;
    List<GameObject> LockObject = new List<GameObject>();
    List<GameObject> UnlockObject = new List<GameObject>();
    Transform[] array1;
    Transform[] array2;
    public static int LevelNumber;

    void Awake()
    {
        foreach (Transform child in Lock.transform)
        {
            if (transform != child)
            {
                LockObject.Add(child.gameObject);
            }
        }
        foreach (Transform child in Unlock.transform)
        {
            if (transform != child)
            {
                UnlockObject.Add(child.gameObject);
            }
        }
    }
    void Start()
    {
        // Writes back the stored value, or 0 if there is none, so the key exists afterwards.
        PlayerPrefs.SetInt("UnlockLevel", PlayerPrefs.GetInt("UnlockLevel"));
        for (int i = 0; i < LockObject.Count; i++)
        {
            // Entries 0 through UnlockLevel are unlocked: with UnlockLevel 2, entries 0, 1 and 2
            // show their Unlock child.
            if (PlayerPrefs.GetInt("UnlockLevel") >= i)
            {
                LockObject[i].SetActive(false);
                UnlockObject[i].SetActive(true);
            }
            else
            {
                LockObject[i].SetActive(true);
                UnlockObject[i].SetActive(false);
            }
        }
    }
}
