/*
 * Plays the attached AudioSource on Start and destroys the object after life seconds, whatever the
 * clip length; inside the coroutine, Destroy(gameObject) takes a GameObject, so it calls Unity's
 * Destroy rather than the coroutine itself.
 */
using System.Collections;
using UnityEngine;

public class SoundFX : MonoBehaviour
{
    public float life;

    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        StartCoroutine(Destroy(life));
    }

    IEnumerator Destroy(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
