using UnityEngine;

/// <summary>
/// Walks along x with the Horizontal axis; while praying it faces the temple and stands still.
/// </summary>
public class Player : MonoBehaviour
{
    [SerializeField]
    private float velocidad;

    [HideInInspector]
    public bool rezando;

    void Update()
    {
        if (rezando) return;
        transform.position += new Vector3(Input.GetAxisRaw("Horizontal") * velocidad * Time.deltaTime, 0, 0);
    }

    public void Rezar(float x)
    {
        rezando = true;
        GetComponent<SpriteRenderer>().flipX = x < transform.position.x;
    }

    public void DejarDeRezar()
    {
        rezando = false;
    }
}
