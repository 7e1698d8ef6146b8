/*
 * Plays the shot sound and spawns the bala prefab at Saida, unrotated.
 */
using UnityEngine;

public class Gungun : MonoBehaviour 
{
    public Transform Saida;
    public GameObject bala;
    public AudioSource somTiro;

    public void Atirar()
    {
        somTiro.Play();
        Instantiate(bala, Saida.transform.position, Quaternion.identity);
    }
	
}
