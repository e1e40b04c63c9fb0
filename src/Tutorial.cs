/*
 * Acts as a trigger zone that shows a tutorial panel when the player inside it presses E or gm.up.
 * Enter and exit events set puedeLeer and show or hide the button. Leaving closes the panel only
 * if this zone opened it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject boton;
    public int mensajeID;
    public int imagenID;

    private bool puedeLeer;
    private bool leyo;

    private GameMaster gM;
    private CanvasController canvas;

    void Start()
    {
        canvas = GameObject.Find("CanvasController").GetComponent<CanvasController>();
        gM = GameObject.Find("Game Master").GetComponent<GameMaster>();
        boton.SetActive(false);
        puedeLeer = false;
        leyo = false;
    }

    
    void Update()
    {
        if (puedeLeer)
        {
            // Each press while inside shows the panel again, since puedeLeer stays true.
            if (Input.GetKeyDown(KeyCode.E) || gM.up)
            {
                // The first four characters of the text are dropped; a text shorter than four
                // characters makes Substring throw ArgumentOutOfRangeException.
                string mensaje = gM.tutoriales.lista[mensajeID].textoDelTutorial.Substring(4);
                canvas.ShowPanel(imagenID, mensaje, false);
                boton.SetActive(false);
                leyo = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag is matched by exact string, so only objects tagged "Player" open the zone.
        if(collision.gameObject.tag == "Player")
        {
            boton.SetActive(true);
            puedeLeer = true;
        }
    }
    
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            boton.SetActive(false);
            // leyo limits ClosePanel to a panel this zone opened, so leaving without reading does
            // not close one from elsewhere.
            if (leyo)
            {
                canvas.ClosePanel();
                leyo = false;
            }
            puedeLeer = false;
        }
    }
}
