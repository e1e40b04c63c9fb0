using UnityEngine;

/// <summary>
/// Holds the game's texts, loaded once from Resources, and the D-pad up press that the other
/// scripts read.
/// </summary>
public class GameMaster : MonoBehaviour
{
    public Lista<Habilidad> habilidades;
    public Lista<Zona> zonas;
    public Lista<TextoDeTutorial> tutoriales;

    [HideInInspector]
    public bool up;

    void Awake()
    {
        habilidades = Cargar<Habilidad>("Habilidades");
        zonas = Cargar<Zona>("Zonas");
        tutoriales = Cargar<TextoDeTutorial>("Tutoriales");
    }

    void Update()
    {
        // Axis needs one call a frame; the scripts read this value instead of calling it again.
        up = Axis.Dpad.Up();
    }

    private Lista<T> Cargar<T>(string archivo)
    {
        return JsonUtility.FromJson<Lista<T>>(Resources.Load<TextAsset>(archivo).text);
    }
}

[System.Serializable]
public class Lista<T>
{
    public T[] lista;
}

[System.Serializable]
public class Habilidad
{
    public string textoDeHabilidad;
}

[System.Serializable]
public class Zona
{
    public string nombreDeLaZona;
}

[System.Serializable]
public class TextoDeTutorial
{
    public string textoDelTutorial;
}
