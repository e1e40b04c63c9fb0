using UnityEngine;
using Cinemachine;

/// <summary>
/// Shakes and zooms the virtual camera beside it; a shake starts at its intensity and fades to
/// nothing over its duration.
/// </summary>
public class CinemachineShake : MonoBehaviour
{
    [SerializeField]
    private float acercamiento;

    private CinemachineVirtualCamera vcam;
    private CinemachineBasicMultiChannelPerlin ruido;
    private float tamanoInicial, intensidad, duracion, tiempo;

    void Awake()
    {
        vcam = GetComponent<CinemachineVirtualCamera>();
        ruido = vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        tamanoInicial = vcam.m_Lens.OrthographicSize;
    }

    void Update()
    {
        if (tiempo > 0)
        {
            tiempo -= Time.deltaTime;
            ruido.m_AmplitudeGain = Mathf.Lerp(intensidad, 0f, 1 - tiempo / duracion);
        }
    }

    public void Shake(float intensidad, float duracion)
    {
        ruido.m_AmplitudeGain = this.intensidad = intensidad;
        this.duracion = tiempo = duracion;
    }

    /// <summary>
    /// Takes intensidad off the running shake, from the next frame on.
    /// </summary>
    public void StopShake(float intensidad)
    {
        this.intensidad = Mathf.Max(this.intensidad - intensidad, 0f);
    }

    public void Acercar()
    {
        vcam.m_Lens.OrthographicSize = tamanoInicial - acercamiento;
    }

    public void Alejar()
    {
        vcam.m_Lens.OrthographicSize = tamanoInicial;
    }
}
