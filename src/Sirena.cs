/*
 * Drives an enemy that waits until it sees the player, then takes off by altura while playing
 * "Despegue" and keeps throwing stones. Tirar hides the held stone at lugarDePiedra, spawns piedra
 * there plus offset, and starts Recargar. Recargar shows the stone again and calls Tirar, so the
 * two form a loop. The activo flag is shared by Update and the throw loop; when Characters reports
 * Muerto, it ends both and the body becomes physical.
 */
using System.Collections;
using UnityEngine;

class estados
{
}

public class Sirena : MonoBehaviour
{
    [SerializeField]
    private GameObject piedra;
    [SerializeField]
    private GameObject lugarDePiedra;
    [SerializeField]
    private float cadenciaA;
    [SerializeField]
    private float cadenciaB;
    [SerializeField]
    private float tiempoInicial;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private float altura;

    private Vector3 target;
    private GameObject player;
    private Characters character;
    /// <summary>
    /// inicio makes the takeoff and first timed throw happen once; activo going false stops Update
    /// and the throw cycle.
    /// </summary>
    private bool inicio, activo;
    private Animator animator;

    private Rigidbody2D rb2d;
    private BoxCollider2D bc2d;

    void Start()
    {
        inicio = activo = true;
        // Alpha 0 hides the held stone until takeoff.
        lugarDePiedra.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        player = GameObject.FindWithTag("Player");
        character = GetComponent<Characters>();
        animator = GetComponent<Animator>();

        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();

        // With target at the start position, Deambulando movement does nothing until takeoff sets
        // a higher target.
        target = transform.position;
        character.estado = Characters.Estados.Quieto;
    }

    
    void Update()
    {
        if (!activo) return;

        //Movimiento de base de Characters
        if (character.estado == Characters.Estados.Deambulando)
        {
            // Only y moves toward target, at 3 units per second; x and z stay where they are.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, target.y, transform.position.z), 3f * Time.deltaTime);
        }
        else if (character.estado == Characters.Estados.Muerto)
        {
            // A non-kinematic body and solid collider let the corpse fall and land; clearing
            // activo makes this branch run once.
            rb2d.isKinematic = false;
            bc2d.isTrigger = false;
            activo = false;
            lugarDePiedra.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            return;
        }

        if (character.veJugador)
        {
            if (inicio)
            { 
                target = transform.position + Vector3.up * altura;
                animator.Play("Despegue");
                lugarDePiedra.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                // Only the first throw is timed here; every later one comes from Recargar.
                Invoke("Tirar", tiempoInicial);
            }
            
            inicio = false;

            // Once the takeoff clip has played through once (normalizedTime reaches 1), the rise
            // toward target starts.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Despegue"))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    character.estado = Characters.Estados.Deambulando;
                }
            }
        }
    }

    private void Tirar()
    {
        if(!activo) return;
        lugarDePiedra.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Instantiate(piedra, lugarDePiedra.transform.position + offset, Quaternion.identity);
        if(activo)
            StartCoroutine(Recargar());
    }

    /// <summary>
    /// One throw every cadenciaA + cadenciaB seconds, e.g. 1 and 0.5 give a stone every 1.5 s,
    /// visible for its last 0.5 s.
    /// </summary>
    IEnumerator Recargar()
    {
        yield return new WaitForSeconds(cadenciaA);
        // activo is checked after each wait, so a death during either wait ends the cycle.
        if(!activo) yield break;
        lugarDePiedra.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(cadenciaB);
        if(activo) Tirar();
    }
}
