/*
 * Runs an enemy cat that spits projectiles while its Visao trigger reports the player in sight.
 * Each frame it sets the wait between shots from dificuldadeInimigo, runs Checar to animate and
 * fire, and then handles death at health 1 or below. proxTiro gates the shots: firing clears it,
 * and esperar sets it back after velocidadeAtaque seconds. Bullets lower health through Dano,
 * which also flashes the sprite red for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Gato : MonoBehaviour 
{
    #region Objetos
    Animator anima;
    public GameObject Tiro;
    public Transform saida;
    public GameObject colisor;
    SpriteRenderer sprite;
    [HideInInspector]
    public bool vendoPlayer, proxTiro, podeAtirar;
    /// <summary>
    /// Starts at 100. At Bala's 22 per hit it goes 78, 56, 34, 12, then -10, so the fifth hit
    /// kills.
    /// </summary>
    int vida;
    public AudioSource somCuspe;
    public Dificuldade dificuldadeInimigo;
    #endregion

    #region Variaveis
    float velocidadeAtaque;

    #endregion

	// Use this for initialization
	void Start ()
    {
        proxTiro = true;
        podeAtirar = true;
        vida = 100;
        sprite = GetComponent<SpriteRenderer>();
        anima = GetComponent<Animator>();
 	}

	// Update is called once per frame
	void Update () 
    {
        // velocidadeAtaque is set before Checar, so the first shot's wait uses it too.
        switch (dificuldadeInimigo)
        {
            // These are the seconds between shots: 2 for facil, 0.8 for medio and 0.3 for dificil.
            case Dificuldade.facil:
                velocidadeAtaque = 2f;
                break;
            case Dificuldade.medio:
                velocidadeAtaque = 0.8f;
                break;
            case Dificuldade.dificil:
                velocidadeAtaque = 0.3f;
                break;
        }
        Checar();
      
        // This block runs every frame once health is at 1 or below and starts another TempoMorte
        // each time; the first one destroys the cat 2 seconds after death. Checar runs earlier in
        // the frame and may set Morre false, and this block sets it back.
        if (vida <= 1)
        {

            proxTiro = false;
            podeAtirar = false;
            anima.SetBool("Atirando", false);
            anima.SetBool("Parado", false);
            anima.SetBool("Andando", false);
            anima.SetBool("Morre", true);
            StartCoroutine(TempoMorte(2));
            // Turns off the colisor child object.
            colisor.SetActive(false);
            sprite.color = Color.red;
        }
	}

	

    void Checar()
    {
       
            if (vendoPlayer == true)
            {
                anima.SetBool("Atirando", true);
                anima.SetBool("Parado", false);
                anima.SetBool("Andando", false);
                anima.SetBool("Morre", false);
                   
                // The three branches do the same thing; only velocidadeAtaque, set in Update,
                // differs between them. A difficulty other than these three never fires.
                if (podeAtirar == true && proxTiro == true)
                {
                    if (dificuldadeInimigo == Dificuldade.facil)
                    {
                        Atirar();
                        StartCoroutine(esperar(velocidadeAtaque));
                        proxTiro = false;
                    }
                    else if (dificuldadeInimigo == Dificuldade.medio)
                    {
                        Atirar();
                        StartCoroutine(esperar(velocidadeAtaque));
                        proxTiro = false;
                    }
                    else if (dificuldadeInimigo == Dificuldade.dificil)
                    {
                        Atirar();
                        StartCoroutine(esperar(velocidadeAtaque));
                        proxTiro = false;
                    }
                }
            }
            else
            {
                anima.SetBool("Atirando", false);
                anima.SetBool("Parado", true);
                anima.SetBool("Andando", false);
            }
      
    }

    void Atirar()
    {
        somCuspe.Play();
        // Spawns the Tiro prefab at saida with no rotation.
        Instantiate(Tiro, saida.transform.position, Quaternion.identity);
    }

    IEnumerator esperar(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        proxTiro = true;
    }

    IEnumerator TempoMorte(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Destroy(gameObject);
    }

    public void Dano(int dmg)
    {
        // Each call starts its own one-second flash, and each flash sets the sprite back to white
        // when its own second ends.
        vida -= dmg;
        StartCoroutine(TempoDano(1));
    }

    IEnumerator TempoDeAnimacao()
    {

        yield return new WaitForSeconds(1f);
    }

    IEnumerator TempoDano(float tempo)
    {
        sprite.color = Color.red;
        yield return new WaitForSeconds(tempo);
        sprite.color = Color.white;
    }
}
