/*
 * Scrolls a RawImage's texture with the camera: the UV x offset is camera x times 0.01, and y is
 * camera y times 0.0025 clamped to ±0.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class fondo : MonoBehaviour
{
    public GameObject camara;
    private RawImage rim;
    void Start()
    {
        rim = GetComponent<RawImage>();
    }

    void Update()
    {
        float x = camara.transform.position.x * 0.01f;
        float y = Mathf.Clamp(camara.transform.position.y * 0.0025f, -0.05f, 0.05f);
        rim.uvRect = new Rect(x, y, 1f, 1f);
    }
}
