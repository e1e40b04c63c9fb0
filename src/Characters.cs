using UnityEngine;

/// <summary>
/// State shared by the enemies; veJugador is true while the player is within rangoDeVision.
/// </summary>
public class Characters : MonoBehaviour
{
    public enum Estados { Quieto, Deambulando, Muerto }

    [HideInInspector]
    public Estados estado;
    [HideInInspector]
    public bool veJugador;

    [SerializeField]
    private float rangoDeVision;

    private GameObject player;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        veJugador = Vector3.Distance(player.transform.position, transform.position) <= rangoDeVision;
    }
}
