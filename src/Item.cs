/*
 * Serializable pair of a name and a GameObject model, editable in the Inspector.
 */
using UnityEngine;


[System.Serializable]
public class item
{
    public string nome;
    public GameObject modelo;
}
