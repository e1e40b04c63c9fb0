/*
 * Runs a temple tied to one of twelve gods. Each frame, Update checks whether the player stands in
 * reach and shows the button. Pressing E or gm.up locks the player, and 0.21 s later Iniciar
 * starts the charge particles, camera shake and the Extraer timer. When Extraer sets explosion,
 * the next Update plays the burst, marks the temple vacio, grants the god's favor and starts
 * Mensaje, which shows the skill panel and unlocks the player. From then on, Update keeps applying
 * the empty look.
 */
using System.Collections;
using UnityEngine;
using Cinemachine;
using UnityEngine.Experimental.Rendering.Universal;

public class Templos : MonoBehaviour
{
    public enum Dios
    {
        Demeter, Atenea,            Hermes,
        Hestia,  Apolo,             Afrodita,
        Ares,    Poseidon,          Artemisa,
        Hefesto, Hera,              Zeus
    }

    [Header("Nombre del Dios")]
    [SerializeField] private Dios dios;
    [SerializeField] private int nivel;             //1-3
    /// <summary>
    /// Index into gm.habilidades.lista, from 0 to 35: twelve skills per level.
    /// </summary>
    private int indiceHabilidad;

    [Header("Skins")]
    [SerializeField] private SpriteRenderer sr;
    /// <summary>
    /// This array, sprites_vacio, materiales, particulas and coloresDeLuces are all indexed by
    /// (int)dios, so each needs an entry for every god, up to index 11 for Zeus.
    /// </summary>
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private Sprite[] sprites_vacio;

    [Header("Interfaz del Templo")]
    [SerializeField] private GameObject boton;

    [Header("Tiempo de extraccion")]
    [SerializeField] private float tiempoDeExtraccion;

    [Header("Materials (Effecto Glow)")]
    [SerializeField] private Material material;
    [SerializeField] private Material[] materiales;
    [SerializeField] private Material[] particulas;

    [Header("Luces")]
    [SerializeField] private GameObject luz;        //Luz del templo
    [SerializeField] private Color[] coloresDeLuces;//colores de la luz por templo

    [Header("Sistemas de Particulas")]
    [SerializeField] private ParticleSystem psystem1;
    [SerializeField] private ParticleSystem psystem2;
    [SerializeField] private ParticleSystem psystem3;
    [SerializeField] private ParticleSystemRenderer ps1;
    [SerializeField] private ParticleSystemRenderer ps2;
    [SerializeField] private ParticleSystemRenderer ps3;

    [Header("Efecto Shake")]
    [SerializeField]
    private float cargaIntensidad;
    [SerializeField]
    private float cargaDuracion;
    [SerializeField]
    private float explosionIntensidad;
    [SerializeField]
    private float explosionDuracion;


    [HideInInspector]
    public bool vacio;
    private bool canExtract;
    private bool extrayendo;
    private bool explosion;

    private CinemachineShake cmShake;

    private GameMaster gm;
    private CanvasController interfaz;
    private Player player;



    //*****************************************************************
    //*****************************************************************
    //*****************************************************************
    //****************  FUNCIONES PRINCIPALES  ************************
    
    void Awake()
    {
        // Keeps the charge and burst particles off until an extraction starts them.
        psystem2.Stop();
        psystem3.Stop();
    }

    private void Start()
    {
        gm = GameObject.Find("Game Master").GetComponent<GameMaster>();
        interfaz = GameObject.Find("CanvasController").GetComponent<CanvasController>();
        cmShake = GameObject.Find("CM vcam1").GetComponent<CinemachineShake>();

        player = GameObject.FindWithTag("Player").GetComponent<Player>();

        // Example: Hestia (3) at nivel 2 gives 3 + 12 = 15. A nivel outside 1–3 leaves the index
        // at 0.
        if (nivel == 1)
        {
            indiceHabilidad = (int)dios;
        }else if(nivel == 2)
        {
            indiceHabilidad = (int)dios + 12;
        }else if(nivel == 3)
        {
            indiceHabilidad = (int)dios + 24;
        }

        Refresh();

        extrayendo = false;
        explosion = false;
        canExtract = false;
    }

    void Update()
    {
        Vector3 posicionPlayer = player.transform.position;
        Vector3 posicionTemplo = transform.position;

        // The reach band is 0.7 to 2.5 units from the temple horizontally, on either side, and
        // within 1.5 vertically; a player 0.5 units away horizontally cannot extract.
        canExtract = (Mathf.Abs(posicionPlayer.x - posicionTemplo.x) <= 2.5f && Mathf.Abs(posicionPlayer.x - posicionTemplo.x) >= 0.7f && Mathf.Abs(posicionPlayer.y - posicionTemplo.y) <= 1.5f);

        boton.SetActive(canExtract && !vacio && !extrayendo);
        
        // This return also holds up an extraction in progress: the burst and reward wait until the
        // player is back inside the band.
        if (!canExtract)
        {
            return;
        }

        if (!vacio) //Si el templo tiene la piedra
        {
            if (!explosion)//Mientras no explota
            {
                // The extrayendo guard stops repeated presses during the 0.21 s delay from
                // starting more extractions.
                if ((Input.GetKeyDown(KeyCode.E) || gm.up) && !extrayendo)
                {
                    extrayendo = true;
                    BloquearJugador();
                    Invoke("Iniciar", 0.21f);
                }
            }
            else //Cuando extrajo la piedra
            {
                // vacio becomes true here, so the rest of this branch, including GodEncounter and
                // Mensaje, runs on one frame only; later frames take the empty-temple branch.
                if (!psystem3.isPlaying)
                {
                    psystem3.Play();
                    vacio = true;
                }

                cmShake.Alejar();
                cmShake.StopShake(cargaIntensidad);
                cmShake.Shake(explosionIntensidad, explosionDuracion);

                psystem1.Stop();
                psystem2.Stop();

                player.GetComponent<GodsFavors>().GodEncounter(dios.ToString());
                StartCoroutine(Mensaje());
            }
        }
        else //Templo vacio
        {
            // The empty look is applied again on every frame while the player is in reach.
            GetComponent<Renderer>().material = material;
            luz.GetComponent<Light2D>().intensity = 0f;
            sr.sprite = sprites_vacio[(int)dios];
        }
    }

    void Iniciar()
    {
        psystem1.Stop();
        if (!psystem3.isPlaying)
        {
            psystem2.Play();
        }

        // Started by name so the extraction time can be passed as Extraer's argument.
        StartCoroutine("Extraer", tiempoDeExtraccion);

        cmShake.Shake(cargaIntensidad, cargaDuracion);
        cmShake.Acercar();
    }

    IEnumerator Mensaje()
    {
        yield return new WaitForSeconds(1.2f);
        // The panel appears 1.2 s after the burst and stays for 3 s; the player is unlocked 0.5 s
        // after it closes, 4.7 s in all.
        interfaz.ShowPanel((int)dios,gm.habilidades.lista[indiceHabilidad].textoDeHabilidad,true);
        yield return new WaitForSeconds(3f);
        interfaz.ClosePanel();
        yield return new WaitForSeconds(0.5f);
        DesbloquearJugador();
    }

    void BloquearJugador()
    {
        player.Rezar(transform.position.x);
    }
    void DesbloquearJugador()
    {
        player.DejarDeRezar();
    }

    IEnumerator Extraer(float s)
    {
        yield return new WaitForSeconds(s);
        explosion = true;
    }
    

    /// <summary>
    /// Applies the chosen god's material, light colour, sprite and particle materials, and hides
    /// the button.
    /// </summary>
    public void Refresh()
    {
        //Cambiamos el sprite del dios
        boton.SetActive(false);
        GetComponent<Renderer>().material = materiales[(int)dios];
        luz.GetComponent<Light2D>().color = coloresDeLuces[(int)dios];
        sr.sprite = sprites[(int)dios];
        ps1.material = particulas[(int)dios];
        ps2.material = particulas[(int)dios];
        ps3.material = particulas[(int)dios];
        // e.g. "Templo de Hera".
        gameObject.name = "Templo de " + dios;
    }
}
