using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The message panel: a text with a picture, a god's for blessings or a tutorial's for signs.
/// </summary>
public class CanvasController : MonoBehaviour
{
    [SerializeField] private GameObject panel;
    [SerializeField] private Image imagenDelPanel;
    [SerializeField] private TextMeshProUGUI textoDelPanel;
    [SerializeField] private Sprite[] imagenesDeDioses;
    [SerializeField] private Sprite[] imagenesDeTutoriales;

    public void ShowPanel(int imagen, string texto, bool dios)
    {
        textoDelPanel.text = texto;
        imagenDelPanel.sprite = dios ? imagenesDeDioses[imagen] : imagenesDeTutoriales[imagen];
        panel.SetActive(true);
    }

    public void ClosePanel()
    {
        panel.SetActive(false);
    }
}
