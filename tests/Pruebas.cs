/*
 * Each xUnit test gets a new scene from the constructor, which runs one frame so that every Awake
 * and Start has run. The helper Ir moves the player and runs a frame so that scripts and triggers
 * see the new position. Times are counted in 0.02 s frames: Run(1.5f) is 75 of them.
 */
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene and its loop are static, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Pruebas
{
    readonly Escena e;
    readonly GameMaster gm;

    public Pruebas()
    {
        SceneManager.LoadScene(0);
        e = Escena.Construir();
        // Only after this frame has GameMaster loaded its texts.
        Host.Frame();
        gm = GameObject.Find("Game Master").GetComponent<GameMaster>();
    }

    void Ir(float x, float y = 0)
    {
        // Ir teleports the player instead of walking it there.
        e.jugador.transform.position = new Vector3(x, y);
        Host.Frame();
    }

    float Ruido => e.camara.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain;
    int Piedras => Host.objects.Count(o => o.name == "Piedra(Clone)");

    [Fact]
    public void CadaDireccionDisparaUnaVezAlLlegarAlTope()
    {
        // Each entry gives an axis, its full value and the method expected to return true once the
        // axis reaches that value.
        var direcciones = new (string eje, float valor, Func<bool> metodo)[]
        {
            ("DPAD Vertical", 1, Axis.Dpad.Up), ("DPAD Vertical", -1, Axis.Dpad.Down),
            ("DPAD Horizontal", 1, Axis.Dpad.Right), ("DPAD Horizontal", -1, Axis.Dpad.Left),
            ("Vertical", 1, Axis.LeftStick.Up), ("Vertical", -1, Axis.LeftStick.Down),
            ("Horizontal", 1, Axis.LeftStick.Right), ("Horizontal", -1, Axis.LeftStick.Left),
            ("RT", 1, Axis.RT.Press), ("RT", -1, Axis.RT.Cancel), ("LT", 1, Axis.LT.Press), ("LT", -1, Axis.LT.Cancel),
        };
        foreach (var (eje, valor, metodo) in direcciones)
        {
            Host.HoldAxis(eje, 0);
            metodo();
            // At 90 % of the full value the method must not fire; then it must fire once on
            // reaching the full value, stay quiet while held, and fire again after a return to
            // rest.
            Host.HoldAxis(eje, valor * 0.9f);
            Assert.False(metodo(), eje);
            Host.HoldAxis(eje, valor);
            Assert.True(metodo(), eje);
            Assert.False(metodo(), eje);
            Host.HoldAxis(eje, 0);
            metodo();
            Host.HoldAxis(eje, valor);
            Assert.True(metodo(), eje);
        }
    }

    [Fact]
    public void UnaDireccionNoGastaElFlancoDeOtra()
    {
        Host.HoldAxis("DPAD Vertical", 0);
        Axis.Dpad.Up();
        // Up and Down read the same axis; the asserts check that reading one does not use up the
        // other's change.
        Axis.Dpad.Down();
        Host.HoldAxis("DPAD Vertical", -1);
        Assert.False(Axis.Dpad.Up());
        Assert.True(Axis.Dpad.Down());
        Host.HoldAxis("RT", 0);
        Axis.RT.Press();
        Axis.RT.Cancel();
        Host.HoldAxis("RT", -1);
        Assert.False(Axis.RT.Press());
        Assert.True(Axis.RT.Cancel());
    }

    [Fact]
    public void CrearSonidoSuenaYSeVaAlAcabarElClip()
    {
        // 22050 samples at 44100 Hz make 0.5 s. After 0.46 s the sound must remain; after 0.56 s
        // it must be gone.
        var clip = AudioClip.Create("medio segundo", 22050, 1, 44100, false);
        SoundManager.CrearSonido(new Sonido { clip = clip, tono = 1.3f, volumen = 0.4f }, new Vector3(2, 1), false);
        var audio = GameObject.Find("Sonido").GetComponent<AudioSource>();
        Assert.Equal((clip, 1.3f, 0.4f, true, new Vector3(2, 1)), (audio.clip, audio.pitch, audio.volume, audio.isPlaying, audio.transform.position));
        Host.Run(0.46f);
        Assert.NotNull(GameObject.Find("Sonido"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Sonido"));
    }

    [Fact]
    public void TonoVariableEntre09y11SinMirarElTono()
    {
        for (int i = 0; i < 40; i++)
            SoundManager.CrearSonido(new Sonido { clip = AudioClip.Create("c", 100, 1, 100, false), tono = 2f, volumen = 1f }, new Vector3(0, 0), true);
        var tonos = Host.objects.Where(o => o.name == "Sonido").Select(o => o.GetComponent<AudioSource>().pitch).ToList();
        Assert.All(tonos, t => Assert.InRange(t, 0.9f, 1.1f));
        Assert.True(tonos.Distinct().Count() > 1);
    }

    [Fact]
    public void SoundFXSuenaYSeVaTrasSuVida()
    {
        Assert.True(GameObject.Find("Musica").GetComponent<AudioSource>().isPlaying);
        // The constructor's frame has already run, so this reaches t = 2.92; the next 0.1 s
        // reaches 3.02, past the 3 s life.
        Host.Run(2.9f);
        Assert.NotNull(GameObject.Find("Musica"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Musica"));
    }

    [Fact]
    public void ElFondoSigueALaCamaraConTopeVertical()
    {
        Ir(250, 8);
        // Along x the background follows the camera at 1/100 of its position: 250 gives 2.5 and
        // −10 gives −0.1.
        Assert.Equal(2.5f, e.fondo.uvRect.x, 3);
        Assert.Equal(0.02f, e.fondo.uvRect.y, 3);
        Ir(-10, -40);
        Assert.Equal(-0.1f, e.fondo.uvRect.x, 3);
        Assert.Equal((-0.05f, 1f, 1f), (e.fondo.uvRect.y, e.fondo.uvRect.width, e.fondo.uvRect.height));
    }

    [Fact]
    public void LaSirenaNoDespegaSinVerAlJugador()
    {
        // The player stays at x = 0, about 30 units from the Sirena and beyond its range of 6.
        Host.Run(3);
        Assert.Equal((2f, Characters.Estados.Quieto, 0f, 0), (e.sirena.transform.position.y, e.sirena.GetComponent<Characters>().estado, e.piedraEnMano.color.a, Piedras));
    }

    [Fact]
    public void LaSirenaDespegaYTiraPiedrasHastaMorir()
    {
        // At x = 27 the player is about 3.6 units away, inside the Sirena's range.
        Ir(27);
        Assert.Equal(1f, e.piedraEnMano.color.a);
        Host.Run(1.5f);
        Assert.Equal(1, Piedras);
        Assert.Equal(0f, e.piedraEnMano.color.a);
        Assert.Equal(Characters.Estados.Deambulando, e.sirena.GetComponent<Characters>().estado);
        Host.Run(2);
        Assert.Equal(2, Piedras);
        Assert.Equal(4f, e.sirena.transform.position.y, 3);

        // Kills the Sirena by setting its state directly; no further stone may appear after this.
        e.sirena.GetComponent<Characters>().estado = Characters.Estados.Muerto;
        Host.Run(4);
        Assert.Equal(2, Piedras);
        Assert.False(e.sirena.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(e.sirena.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(Characters.Estados.Muerto, e.sirena.GetComponent<Characters>().estado);
    }

    [Fact]
    public void ElBotonDelTemploSoloSaleEnRango()
    {
        var boton = e.botonesDeTemplos[0];
        // The button must be hidden at the temple's own x and 3 units away, shown 1.5 units to
        // either side (even 1 unit up), and hidden 2 units up.
        foreach (var (x, y, visible) in new[] { (12f, 0f, false), (10.5f, 0f, true), (13.5f, 1f, true), (9f, 0f, false), (10.5f, 2f, false) })
        {
            Ir(x, y);
            Assert.True(boton.activeSelf == visible, $"{x}, {y}");
        }
    }

    [Fact]
    public void ElTemploBendiceAlJugadorQueReza()
    {
        Ir(10.5f);
        Host.PressKey(KeyCode.E);
        // The key counts for this one frame only.
        Host.Frame();
        Assert.True(e.jugador.rezando);
        Host.Run(0.5f);
        Assert.False(e.botonesDeTemplos[0].activeSelf);
        // 5 − 1.5 = 3.5: the camera stays zoomed in while the temple is being drained.
        Assert.Equal(3.5f, e.camara.m_Lens.OrthographicSize);
        Assert.True(Ruido > 0);

        Host.Run(2);
        Assert.True(e.templos[0].vacio);
        Assert.Equal(new[] { "Atenea" }, e.jugador.GetComponent<GodsFavors>().favores);
        Assert.Equal((5f, 0f, "Atenea vacio"), (e.camara.m_Lens.OrthographicSize, e.luces[0].intensity, e.templos[0].GetComponent<SpriteRenderer>().sprite.name));
        Host.Run(1);
        Assert.Equal(0f, Ruido);
        Assert.True(e.panel.activeSelf);
        Assert.Equal((gm.habilidades.lista[1].textoDeHabilidad, "Atenea"), (e.textoDelPanel.text, e.imagenDelPanel.sprite.name));
        // The panel must close while the player is still praying; the player only stops half a
        // second later.
        Host.Run(3);
        Assert.False(e.panel.activeSelf);
        Assert.True(e.jugador.rezando);
        Host.Run(0.5f);
        Assert.False(e.jugador.rezando);
        // Still one favour, so staying beside the emptied temple gives no second blessing.
        Assert.Single(e.jugador.GetComponent<GodsFavors>().favores);
    }

    [Fact]
    public void ZeusDeNivel3DaLaHabilidad35ConLaCruceta()
    {
        Ir(18.5f);
        // Holds up on the D-pad instead of pressing E; GameMaster reads that press once per frame.
        Host.HoldAxis("DPAD Vertical", 1);
        Host.Run(3.6f);
        Assert.Equal(gm.habilidades.lista[35].textoDeHabilidad, e.textoDelPanel.text);
        Assert.Equal(new[] { "Zeus" }, e.jugador.GetComponent<GodsFavors>().favores);
    }

    [Fact]
    public void ElTituloEsLaZonaDeLaEscena()
    {
        Assert.Equal("Costa de Itaca", e.zona.text);
        // Builds a second scene at build index 2, and its zone title must differ from that of
        // scene 0.
        SceneManager.LoadScene(2);
        var otra = Escena.Construir();
        Host.Frame();
        Assert.Equal("Monte Olimpo", otra.zona.text);
    }

    [Fact]
    public void ElCartelMuestraSuTextoYLoCierraAlSalir()
    {
        Assert.False(e.cartel.boton.activeSelf);
        Ir(5);
        Assert.True(e.cartel.boton.activeSelf);
        Host.PressKey(KeyCode.E);
        Host.Frame();
        Assert.Equal(("Pulsa E o arriba en la cruceta para leer.", "Tutorial 0"), (e.textoDelPanel.text, e.imagenDelPanel.sprite.name));
        Assert.True(e.panel.activeSelf);
        Assert.False(e.cartel.boton.activeSelf);
        Ir(0);
        Assert.False(e.panel.activeSelf);
    }

    [Fact]
    public void PasarSinLeerNoCierraOtroPanel()
    {
        GameObject.Find("CanvasController").GetComponent<CanvasController>().ShowPanel(1, "otro", false);
        Ir(5);
        // Passing the sign without reading must leave open a panel that something else showed.
        Ir(0);
        Assert.True(e.panel.activeSelf);
        Assert.False(e.cartel.boton.activeSelf);
    }
}
