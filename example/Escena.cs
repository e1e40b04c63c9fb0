/*
 * Builds the game's scene in code, as the engine would load it from a scene file. It empties Host,
 * creates each GameObject with its components, and fills their serialized fields by name through
 * Host.SetFields. It returns an Escena holding the references that Program and the tests inspect.
 * Construir has to finish before the first Host.Frame, because Awake and Start only run on that
 * frame and read the values set here. Templo builds one temple with its light, button and three
 * particle objects, and Blancos makes the named placeholder art.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Rendering.Universal;
using Cinemachine;
using TMPro;

/// <summary>
/// What the scene file would hold, built in code. Walking right from x = 0 the player meets the
/// sign (5), the temples of Atenea (12) and Zeus (20), then the Sirena (30).
/// </summary>
public class Escena
{
    /// <summary>
    /// Handles to the objects built below, kept so that Imprimir and the tests can read their state
    /// after frames run.
    /// </summary>
    public Player jugador;
    public GameObject panel;
    public TextMeshProUGUI textoDelPanel, zona;
    public Image imagenDelPanel;
    public CinemachineVirtualCamera camara;
    /// <summary>
    /// These three arrays are parallel: index i of templos, botonesDeTemplos and luces belongs to
    /// the same temple, which Templo(i, …) fills.
    /// </summary>
    public Templos[] templos;
    public GameObject[] botonesDeTemplos;
    public Light2D[] luces;
    public Tutorial cartel;
    public GameObject sirena;
    public SpriteRenderer piedraEnMano;
    public RawImage fondo;

    public static Escena Construir()
    {
        // Starts from an empty scene with time at zero, so building again leaves no objects,
        // pending Invoke calls, coroutines or held input from an earlier build.
        Host.Clear();
        var e = new Escena();
        // Its Awake runs on the first frame and loads the texts from Resources; the tests read
        // habilidades from it after that frame.
        new GameObject("Game Master").AddComponent<GameMaster>();

        e.panel = new GameObject("Panel");
        // Starts hidden, and CanvasController.ShowPanel makes it active; while it is inactive,
        // GameObject.Find does not see it.
        e.panel.SetActive(false);
        e.imagenDelPanel = new GameObject("Imagen").AddComponent<Image>();
        e.textoDelPanel = new GameObject("Texto").AddComponent<TextMeshProUGUI>();
        // CanvasController indexes imagenesDeDioses by number, so these sprites are named and
        // ordered as Templos.Dios. The output can then show which picture is up, for example
        // "Atenea".
        Host.SetFields(new GameObject("CanvasController").AddComponent<CanvasController>(), "panel", e.panel,
            "imagenDelPanel", e.imagenDelPanel, "textoDelPanel", e.textoDelPanel,
            "imagenesDeDioses", Blancos<Sprite>(dioses), "imagenesDeTutoriales", Blancos<Sprite>(new[] { "Tutorial 0", "Tutorial 1" }));

        // Characters.Start finds the player through this tag.
        var jugador = new GameObject("Jugador") { tag = "Player" };
        jugador.AddComponent<SpriteRenderer>();
        // Host.Triggers reports an overlap when the centres are closer than half the summed sizes.
        // Against the 1×1 sign box that means |dx| < 1 and |dy| < 1.5.
        jugador.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        jugador.AddComponent<GodsFavors>();
        e.jugador = jugador.AddComponent<Player>();
        // Four units a second; with Time.deltaTime at 0.02 this is 0.08 per frame while Horizontal
        // is held at 1.
        Host.SetFields(e.jugador, "velocidad", 4f);

        var camara = new GameObject("CM vcam1");
        camara.transform.position = new Vector3(0, 0, -10);
        e.camara = camara.AddComponent<CinemachineVirtualCamera>();
        e.camara.Follow = jugador.transform;
        // CinemachineShake reads this size in its Awake as the one Alejar restores, so it must be
        // set before the first frame. Acercar gives 5 − 1.5 = 3.5, the size the temple test
        // expects while praying.
        e.camara.m_Lens.OrthographicSize = 5;
        // Added after the virtual camera because CinemachineShake.Awake looks that camera up with
        // GetComponent.
        Host.SetFields(camara.AddComponent<CinemachineShake>(), "acercamiento", 1.5f);

        var cartel = new GameObject("Cartel");
        cartel.transform.position = new Vector3(5, 0);
        // Host.Triggers only reports pairs in which at least one box is a trigger, and the
        // player's box is not one.
        cartel.AddComponent<BoxCollider2D>().isTrigger = true;
        e.cartel = cartel.AddComponent<Tutorial>();
        e.cartel.boton = new GameObject("Boton del cartel");

        (e.templos, e.botonesDeTemplos, e.luces) = (new Templos[2], new GameObject[2], new Light2D[2]);
        // The tests expect Atenea at level 1 to show habilidades[1], and Zeus at level 3 to show
        // habilidades[35].
        e.Templo(0, Templos.Dios.Atenea, 1, 12);
        e.Templo(1, Templos.Dios.Zeus, 3, 20);

        e.sirena = new GameObject("Sirena");
        // With rangoDeVision 6, a player at x = 0 is about 30 units away and unseen, while one at
        // x = 27 is about 3.6 away and seen.
        e.sirena.transform.position = new Vector3(30, 2);
        Host.SetFields(e.sirena.AddComponent<Characters>(), "rangoDeVision", 6f);
        e.sirena.AddComponent<Animator>();
        // The tests expect both this flag and the trigger flag below to turn false once the Sirena
        // is Muerto.
        e.sirena.AddComponent<Rigidbody2D>().isKinematic = true;
        e.sirena.AddComponent<BoxCollider2D>().isTrigger = true;
        var lugarDePiedra = new GameObject("Lugar de piedra");
        lugarDePiedra.transform.position = new Vector3(30, 1.5f);
        e.piedraEnMano = lugarDePiedra.AddComponent<SpriteRenderer>();
        // A template that stays in the scene: its copies are named "Piedra(Clone)", and only those
        // are counted as thrown stones.
        var piedra = new GameObject("Piedra");
        piedra.AddComponent<SpriteRenderer>();
        // With these values the tests expect a first stone 1.5 s after the player comes in range
        // and a second within the next 2 s. They also expect the Sirena to end at y = 4, its start
        // of 2 plus altura.
        Host.SetFields(e.sirena.AddComponent<Sirena>(), "piedra", piedra, "lugarDePiedra", lugarDePiedra,
            "cadenciaA", 1f, "cadenciaB", 1f, "tiempoInicial", 1.5f, "offset", new Vector3(0, -0.5f), "altura", 2f);

        var fondo = new GameObject("Fondo");
        e.fondo = fondo.AddComponent<RawImage>();
        fondo.AddComponent<fondo>().camara = camara;

        e.zona = new GameObject("Nombre de la zona").AddComponent<TextMeshProUGUI>();
        // The tests expect zona to read the name of the loaded scene's zone after one frame.
        new GameObject("Transicion").AddComponent<Transicion>().lugar = e.zona.gameObject;

        var musica = new GameObject("Musica");
        // 44100 samples at 44100 Hz make a one-second clip.
        musica.AddComponent<AudioSource>().clip = AudioClip.Create("musica", 44100, 1, 44100, false);
        musica.AddComponent<SoundFX>().life = 3f;
        return e;
    }

    // The name is the one Refresh gives the temple on its first frame.
    void Templo(int i, Templos.Dios dios, int nivel, float x)
    {
        string nombre = "Templo de " + dios;
        var templo = new GameObject(nombre);
        templo.transform.position = new Vector3(x, 0);
        var sr = templo.AddComponent<SpriteRenderer>();
        // Each particle system gets its own object because GetComponent returns only the first
        // component of a type.
        var particulas = Enumerable.Range(1, 3).Select(n => new GameObject("Particulas " + n)).ToArray();
        var luz = new GameObject("Luz de " + nombre);
        luces[i] = luz.AddComponent<Light2D>();
        botonesDeTemplos[i] = new GameObject("Boton de " + nombre);
        var t = templos[i] = templo.AddComponent<Templos>();
        // The sprites are named after each god, so a test can see that an emptied Atenea temple
        // shows "Atenea vacio". The twelve light colours run from red (1, 0, 0) at n = 0 to yellow
        // (1, 1, 0) at n = 11.
        Host.SetFields(t, "dios", dios, "nivel", nivel, "sr", sr, "sprites", Blancos<Sprite>(dioses),
            "sprites_vacio", Blancos<Sprite>(dioses.Select(d => d + " vacio").ToArray()), "boton", botonesDeTemplos[i],
            "tiempoDeExtraccion", 2f, "material", new Material(), "materiales", Blancos<Material>(dioses),
            "particulas", Blancos<Material>(dioses), "luz", luz,
            "coloresDeLuces", Enumerable.Range(0, 12).Select(n => new Color(1, n / 11f, 0, 1)).ToArray(),
            "cargaIntensidad", 1f, "cargaDuracion", 2.5f, "explosionIntensidad", 3f, "explosionDuracion", 1f);
        // For n = 0 this sets psystem1 and ps1, up to psystem3 and ps3.
        for (int n = 0; n < 3; n++)
            Host.SetFields(t, "psystem" + (n + 1), particulas[n].AddComponent<ParticleSystem>(), "ps" + (n + 1), particulas[n].AddComponent<ParticleSystemRenderer>());
    }

    /// <summary>
    /// Enum names in declaration order; both the god sprite arrays and the material arrays are
    /// built from them.
    /// </summary>
    static readonly string[] dioses = System.Enum.GetNames(typeof(Templos.Dios));

    // Blank placeholders for the art, one for each name.
    static T[] Blancos<T>(string[] nombres) where T : Object, new()
    {
        // Makes one new T per name, in the same order and count, so an array index matches a god
        // index.
        return nombres.Select(n => new T { name = n }).ToArray();
    }
}
