/*
 * Spawns a temporary GameObject at a position with an AudioSource playing the Sonido's clip and
 * volume, and adds DestroySound so the object removes itself after the clip's length.
 */
using UnityEngine;

public static class SoundManager
{
    public static void CrearSonido(Sonido sound, Vector3 posicion, bool tonoVariable)
    {
        GameObject gameObject = new GameObject("Sonido");
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        gameObject.transform.position = posicion;
        audioSource.clip = sound.clip;
        if (tonoVariable)
        {
            // The random pitch ranges from 0.9 to 1.1 and ignores sound.tono.
            audioSource.pitch = 1f + Random.Range(-0.1f, 0.1f);
        }
        else
        {
            audioSource.pitch = sound.tono;
        }
        audioSource.volume = sound.volumen;
        audioSource.Play();

        gameObject.AddComponent<DestroySound>();
    }
}
