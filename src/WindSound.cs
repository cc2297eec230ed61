/*
 * Plays the Wind clip on this object's AudioSource every T seconds, starting 5 seconds after
 * Start.
 */
using UnityEngine;

public class WindSound : MonoBehaviour
{
    public AudioClip Wind;
    public float T;
    void Start()
    {
       InvokeRepeating("PlaySound",5,T);
    }

    void Update()
    {
    
    }

    public void PlaySound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Wind);
    }
}
