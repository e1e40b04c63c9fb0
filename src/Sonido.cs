/*
 * Settings for one sound: its clip, pitch (tono) and volume (volumen).
 */
using UnityEngine;

[System.Serializable]
public class Sonido
{
    public AudioClip clip;
    public float tono;
    public float volumen;
}
