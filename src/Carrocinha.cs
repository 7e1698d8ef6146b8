/*
 * Runs an enemy that drives toward -x at 0.7 units per second with 100 health, and shows crack
 * overlays and a health bar as it takes damage. Other scripts lower its health through DarDano.
 * ControleRachadura reads that health each frame to pick a crack or to set off the explosion.
 * Contact with the player or a shield is resolved in the trigger handlers.
 */
using System;
using UnityEngine;

public class Carrocinha : MonoBehaviour 
{
    /// <summary>
    /// Starts at 100 in Start; the health bar in OnGUI is drawn this many pixels wide.
    /// </summary>
    int vida;
    float velocidade;
    public GameObject[] Rachaduras;
    public GameObject Explosao;
    public GameObject Player;
    // Use this for initialization
    void Start()
    {
        vida = 100;
        velocidade = 0.7f;
    }

	// Update is called once per frame
	void Update ()
    {
        transform.Translate(-velocidade * Time.deltaTime, 0, 0);
        // The object is removed 20 seconds after its first frame if nothing destroys it sooner.
        Destroy(gameObject, 20);
        

        ControleRachadura();
	}

    public void DarDano(int dmg)
    {
        vida -= dmg;
        
    }

    /// <summary>
    /// With Bala's 25 damage per hit, health goes 100 to 75 and shows Rachaduras[1], then 50 shows
    /// [2], 25 shows [3], and 0 explodes. Values in the gaps, such as 65 or 95, leave the current
    /// crack unchanged.
    /// </summary>
    void ControleRachadura()
    {
        #region CONTROLE DE RACHADURAS
            //se a vida do inimigo estiver entre 70 e 90 a 1 ANIMAÇÃO
            if (vida >= 70 && vida <= 90)
            {
                AtivarAnimacao(1, true);
            }
            //se a vida do inimigo estiver entra 40 e 60 a 2 ANIM
            else if (vida >= 40 && vida <= 60)
            {
                AtivarAnimacao(2, true);
            }
            //se a vida do inimigo estiver entre 10 e 30 a 3 ANIM
            else if (vida >= 10 && vida <= 30)
            {
                AtivarAnimacao(3, true);
            }
            else if (vida <= 1)
            {
                Explosao.SetActive(true);
                GetComponent<Collider2D>().enabled = false;
                Destroy(gameObject, 0.3f);
            }
            #endregion
    }

    void AtivarAnimacao(int indice, bool ativar)
    {
        // Every crack is hidden first so that only one is visible. An index past the end of
        // Rachaduras throws, and the empty catch ignores it.
        for (int i = 0; i < Rachaduras.Length; i++)
        {
            Rachaduras[i].SetActive(false);
        }
        try
        {
            Rachaduras[indice].SetActive(ativar);
        }
        catch (Exception)
        {

        }
    }

	void OnGUI()
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);

		// Screen y is flipped because WorldToScreenPoint counts from the bottom. The first box is
		// a 100-pixel background and the second is vida pixels wide, so 50 health fills half of
		// it.
		GUI.Box(new Rect(pos.x-20, Screen.height-pos.y - 84, 100, 15), string.Empty);
		GUI.Box(new Rect(pos.x-20, Screen.height-pos.y - 84, vida, 15), string.Empty);
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        //Se colidr com o Player
        if (col.gameObject.tag == "Player")
        {
            // A player who touches the enemy loses 35 on entry.
            col.gameObject.GetComponent<Player>().vida -= 35;
        }
        else if (col.gameObject.tag == "Escudo")
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        try
        {
            // Any collider that leaves also loses 35 if it has a Player component, so touching and
            // then leaving costs the player 70 in total. Colliders without that component throw,
            // and the empty catch swallows the exception.
            col.gameObject.GetComponent<Player>().vida -= 35;
        }
        catch (Exception)
        {
            
        }
        
    }
}
