/*
 * Moves a bullet sideways and settles what it hits by tag. doPlayer sends it toward +x and lets it
 * damage Inimigo and Gato targets; doInimigo sends it toward -x and lets it hurt the player or be
 * stopped by an Escudo. Hit effects come from the Particulas array of the GamePlay component on
 * the object found by the GameplayScript tag in Start, so that object must exist before any hit.
 * Solid collisions with Destrutivel, Bloco and Inimigo objects apply whichever flag is set.
 */
using UnityEngine;

public class Bala : MonoBehaviour 
{
    public bool doInimigo;
    public bool doPlayer;
    public GameObject scriptGato;
    private GameObject GamePlayScript;

    void Start()
    {
        scriptGato = GameObject.FindGameObjectWithTag("ScriptGato");
        GamePlayScript = GameObject.FindGameObjectWithTag("GameplayScript");
    }
        
    

	// Update is called once per frame
	void Update () 
    {
        if (doPlayer == true)
        {
            // Translate uses local space by default, so with identity rotation this moves 1 world
            // unit per second toward +x.
            transform.Translate(1 * Time.deltaTime, 0, 0);
            // Bullets that hit nothing are removed about 3 seconds after their first frame of
            // movement.
            Destroy(this.gameObject, 3);
        }
        else if (doInimigo == true)
        {
            transform.Translate(-1 * Time.deltaTime, 0, 0);
            Destroy(this.gameObject, 3);
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // Damage by target is 25 to a Carrocinha and 22 to a Gato. Destroy takes effect at the end
        // of the frame, so the damage call after it still runs.
        if (doPlayer == true)
        {
            if (col.gameObject.tag == "Inimigo")
            {
                Destroy(this.gameObject);
                col.gameObject.GetComponent<Carrocinha>().DarDano(25);
            }
            else if (col.gameObject.tag == "Gato")
            {
                Destroy(this.gameObject);
                col.gameObject.GetComponent<Gato>().Dano(22);
            }
            else if (col.gameObject.tag == "Bala")
            {
                Destroy(this.gameObject);
                
                // When two bullets meet, each destroys itself and spawns Particulas[0] at the
                // other bullet's position, removed after 0.6 seconds.
                GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                                            col.gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(particula, 0.6f);
            }
        }

        // Enemy bullets take 15 straight off the player's vida field and play GamePlay's damage
        // sound; a shield hit only plays the shield sound.
        if (doInimigo == true)
        {
            if (col.gameObject.tag == "Player")
            {
                col.gameObject.GetComponent<Player>().vida -= 15;
                Destroy(this.gameObject);
                GamePlayScript.GetComponent<GamePlay>().somDano.Play();
            }
            else if (col.gameObject.tag == "Escudo")
            {
                GamePlayScript.GetComponent<GamePlay>().somEscudo.Play();
                Destroy(this.gameObject);
            }
            else if (col.gameObject.tag == "Bala")
            {
                Destroy(this.gameObject);
                GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                                            col.gameObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(particula, 0.6f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Solid collisions ignore doPlayer and doInimigo. A Destrutivel object is destroyed along
        // with the bullet, and Particulas[0] stays for 2 seconds.
        if (col.gameObject.tag == "Destrutivel")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            Destroy(col.gameObject);
            Destroy(particula, 2);
        }

        // A Bloco survives the hit; only the bullet is removed, with Particulas[1] as the effect.
        if (col.gameObject.tag == "Bloco")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[1],
                                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            Destroy(particula, 2);
        }

        // A solid hit on an Inimigo removes it outright, without going through DarDano.
        if (col.gameObject.tag == "Inimigo")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[1],
                                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            Destroy(col.gameObject);
            Destroy(particula, 2);
        }
    }
}
