// The host's part: loads the scene at the build index given (0 by default) and plays it from the
// commands typed on standard input, printing the state after each wait.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

// Parsed and printed numbers use a dot whatever the machine's locale, so "wait 0.5" reads the same
// everywhere.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Set before building, so the scripts see this index when they first run; Imprimir shows the zone
// it names.
SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
var escena = Escena.Construir();
string linea;
while ((linea = Console.ReadLine()) != null)
{
    // A blank line gives an empty array, whose FirstOrDefault is null, and the null case ignores
    // it.
    var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (p.FirstOrDefault())
    {
        case "axis":
            // Every word between the command and the last one forms the axis name, so "axis DPAD
            // Vertical 1" holds "DPAD Vertical" at 1 until it is changed.
            Host.HoldAxis(string.Join(" ", p[1..^1]), float.Parse(p[^1]));
            break;
        case "key":
            // The key counts as pressed only during the next frame, because each Frame clears the
            // keys at its end.
            Host.PressKey(Enum.Parse<KeyCode>(p[1]));
            break;
        case "sound":
            var sonido = new Sonido { clip = AudioClip.Create("blanco", 44100, 1, 44100, false), tono = float.Parse(p[1]), volumen = float.Parse(p[2]) };
            SoundManager.CrearSonido(sonido, escena.jugador.transform.position, p.Length > 3 && p[3] == "variable");
            break;
        case "wait":
            // Seconds are rounded to 0.02 s frames, so "wait 0.5" runs 25 frames.
            Host.Run(float.Parse(p[1]));
            Imprimir(escena);
            break;
        case null:
            break;
        default:
            Console.WriteLine("Ordenes: axis NOMBRE VALOR | key E | sound TONO VOLUMEN [variable] | wait SEGUNDOS");
            break;
    }
}

static void Imprimir(Escena e)
{
    var j = e.jugador;
    Console.WriteLine($"t={Time.time:0.00}");
    Console.WriteLine($"  jugador: x={j.transform.position.x:0.00} rezando={j.rezando} favores=[{string.Join(", ", j.GetComponent<GodsFavors>().favores)}]");
    Console.WriteLine(e.panel.activeSelf ? $"  panel: \"{e.textoDelPanel.text}\" imagen={e.imagenDelPanel.sprite.name}" : "  panel: oculto");
    for (int i = 0; i < e.templos.Length; i++)
        Console.WriteLine($"  {e.templos[i].gameObject.name}: boton={e.botonesDeTemplos[i].activeSelf} {(e.templos[i].vacio ? "vacio" : "lleno")} luz={e.luces[i].intensity} sprite={e.templos[i].GetComponent<SpriteRenderer>().sprite?.name}");
    Console.WriteLine($"  cartel: boton={e.cartel.boton.activeSelf}");
    // Counts only the copies of the stone; the template object named "Piedra" is not counted.
    Console.WriteLine($"  sirena: y={e.sirena.transform.position.y:0.00} {e.sirena.GetComponent<Characters>().estado} piedras={Host.objects.Count(o => o.name == "Piedra(Clone)")}");
    Console.WriteLine($"  camara: tamano={e.camara.m_Lens.OrthographicSize} ruido={e.camara.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain:0.00}");
    Console.WriteLine($"  fondo: {e.fondo.uvRect}");
    Console.WriteLine($"  zona: {e.zona.text}");
    // Lists every object that has an AudioSource, Musica included, for as long as it stays in the
    // scene.
    var sonidos = Host.objects.Select(o => o.GetComponent<AudioSource>()).Where(a => a != null);
    Console.WriteLine($"  sonidos: {string.Join("; ", sonidos.Select(a => $"{a.gameObject.name} tono={a.pitch:0.00} volumen={a.volume:0.00}"))}");
}
