/*
 * Sets lugar's TextMeshPro text to the zone name in gm.zonas.lista at the active scene's build
 * index, so the list order must follow the build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Transicion : MonoBehaviour
{
    public GameObject lugar;
    private GameMaster gm;

    void Start()
    {
        gm = GameObject.Find("Game Master").GetComponent<GameMaster>();
        int index = SceneManager.GetActiveScene().buildIndex;
        lugar.GetComponent<TextMeshProUGUI>().text = gm.zonas.lista[index].nombreDeLaZona;
    }


    void Update()
    {
        
    }
}
