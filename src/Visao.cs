/*
 * Acts as a sight trigger for a Gato: a Player-tagged collider entering or staying sets its
 * vendoPlayer flag.
 */
using UnityEngine;

public class Visao : MonoBehaviour 
{
    public GameObject Gato;
	
    void  OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            this.Gato.gameObject.GetComponent<Gato>().vendoPlayer = true;
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            this.Gato.gameObject.GetComponent<Gato>().vendoPlayer = true;
        }
    }



    void OnTriggerExit2D(Collider2D col)
    {
        // Any collider that leaves clears the flag, whatever its tag. OnTriggerStay2D sets it back
        // while the player is still inside.
        this.Gato.gameObject.GetComponent<Gato>().vendoPlayer = false;
    }
}
