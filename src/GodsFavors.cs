using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gods whose favour the player has received, in the order they were met.
/// </summary>
public class GodsFavors : MonoBehaviour
{
    public List<string> favores = new List<string>();

    public void GodEncounter(string dios)
    {
        favores.Add(dios);
    }
}
