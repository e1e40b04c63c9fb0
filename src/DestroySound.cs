/*
 * Destroys its own GameObject once the AudioSource clip's length in seconds has passed, counted
 * from Start.
 */
using System.Collections;
using UnityEngine;

public class DestroySound : MonoBehaviour
{
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(DestruirSonido(audioSource.clip.length));
    }

    IEnumerator DestruirSonido(float s)
    {
        yield return new WaitForSeconds(s);
        Destroy(gameObject);
    }
}
