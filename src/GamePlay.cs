/*
 * Drives the player, camera, HUD and weapons each frame from button flags. UI buttons set Frente,
 * Traz and Parado. Update then follows the camera target, applies death, moves and animates the
 * player from the flags, refreshes the bone and health texts, and equips weapons by bone count.
 * Other scripts share this object: bullets play its sounds and use Particulas, and Cutscene
 * redirects ProximoTrageto and sets Parado. Player, camera and animator are looked up by tag in
 * Start, so both tagged objects must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour 
{
    /// <summary>
    /// Each button handler leaves exactly one of these true. ControleEstados checks them in the
    /// order Frente, Traz, Parado, and the first true flag wins.
    /// </summary>
    [HideInInspector]
    public bool Frente, Traz, Parado;
    Animator animPlayer;
    public int totalOssos;
    public GameObject FormPause;
    GameObject Camera;
    public GameObject Player;
    /// <summary>
    /// The camera follows this object's position. It starts as the player and is swapped by
    /// Cutscene.
    /// </summary>
    public GameObject ProximoTrageto;
    public Text TxtOssos;
    public Text TxtVida;
    bool podeNascer;
    Vector2 velocidade;
    /// <summary>
    /// These are the approximate seconds SmoothDamp takes to catch up on each axis.
    /// </summary>
    float SuavizacaoCameraX = 0.1f, SuavizacaoCameraY;
    Vector2 pulo, velocidadePulo;
    public GameObject[] Particulas;
    public int velocidadePulodw;
    public GameObject BtnPulo;
    bool PodePular;
    public AudioSource somPuloMaquina, somItemColetado, somDano, somEscudo, somPuloPlayer;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Camera = GameObject.FindGameObjectWithTag("MainCamera");
        animPlayer = Player.GetComponent<Animator>();
        podeNascer = true;
        ProximoTrageto = Player;
        // Sets the impulse used by PuloArremessado to 2 to the right and 3 up.
        velocidadePulo.x = 2;
        velocidadePulo.y = 3;
    }

	
	void Update () 
    {
        // ControlePlayerVida runs before ControleEstados, so a dead player's cleared flags take
        // effect in the same frame.
        CameraConfig();
        ControlePlayerVida();
        ControleEstados();
        Checar();

        TxtOssos.text = Player.GetComponent<Player>().ossosColetados.ToString();
        TxtVida.text = Player.GetComponent<Player>().vida.ToString();

        // totalOssos is refreshed just before ControleDeArmas reads it, so weapon changes follow
        // pickups in the same frame.
        totalOssos = Player.GetComponent<Player>().ossosColetados;

        ControleDeArmas();

    }

    /// <summary>
    /// Acts only inside two bone ranges. With 5 to 8 bones it shows Armas[0]; with 20 to 30 it
    /// shows Armas[2] and hides 0 and 1. Outside those ranges nothing changes, so at 12 bones
    /// Armas[0] stays visible.
    /// </summary>
    void ControleDeArmas()
    {
        #region OSSOS PISTOLA
       if(totalOssos >= 5 && totalOssos <= 8)
            {

            Player.GetComponent<Player>().Armas[0].modelo.SetActive(true);
            
        }
   
        #endregion
        #region OSSOS METRALHADORA
        if (totalOssos >= 20 && totalOssos <= 30)
        {
            Player.GetComponent<Player>().Armas[2].modelo.SetActive(true);
            Player.GetComponent<Player>().Armas[0].modelo.SetActive(false);
            Player.GetComponent<Player>().Armas[1].modelo.SetActive(false);
             
        }
         #endregion
    }



    #region FUNÇÃOES DE BOTOES

    public void TocarFrente()
    {
        Frente = true;
        Traz = false;
        Parado = false;
    }

    public void LargarFrente()
    {
        Frente = false;
        Traz = false;
        Parado = true;
    }

    public void TocarTraz()
    {
        Frente = false;
        Traz = true;
        Parado = false;
    }

    public void LargarTraz()
    {
        Frente = false;
        Traz = false;
        Parado = true;
    }

    public void Pular()
    {
            // Each call starts its own jump coroutine. Hiding BtnPulo during the jump keeps that
            // button from starting another one.
            StartCoroutine(TempoDePulo());
    }

    public void PuloArremessado()
    {
        somPuloMaquina.Play();
        Player.GetComponent<Animator>().SetBool("Parado", false);
        Player.GetComponent<Animator>().SetBool("Pulando", true);
        Player.GetComponent<Animator>().SetBool("Frente", false);
        Player.GetComponent<Animator>().SetBool("Traz", false);
        // Clearing the movement flags stops ControleEstados from walking the player while the
        // impulse carries it.
        Frente = false;
        Traz = false;
        StartCoroutine(TempoDePuloPuxo());
    }

    public void PuloFoguete()
    {
        // Adds 5 upward to the current velocity, so a player falling at -3 ends up moving at +2.
        Player.GetComponent<Rigidbody2D>().velocity += Vector2.up * 5;

        somPuloMaquina.Play();
    }

    public void Atirar()
    {
        try
        {
            // Fires every weapon whose model is active, so two visible models fire together. Any
            // exception, such as a model without an Arma component, ends the loop and is ignored.
            for (int i = 0; i < Player.GetComponent<Player>().Armas.Count; i++)
            {
                if (Player.GetComponent<Player>().Armas[i].modelo.activeSelf)
                {
                    Player.GetComponent<Player>().Armas[i].modelo.GetComponent<Arma>().Tiro();
                }
            }
            
        }
        catch (Exception)
        {
            
        }
    }

    #endregion

    public void PAUSAR()
    {
        FormPause.SetActive(true);
    }

    public void PLAY()
    {
        FormPause.SetActive(false);
    }

    public void MULTARTUDO()
    {
        // Mutes every sound by setting the global listener volume to zero.
        AudioListener.volume = 0f;
    }

    public void VOLTARMENU()
    {
        Application.LoadLevel("LevelSelect");
    }

    #region FUNÇÕES PRINCIPAIS
    void ControleEstados()
    {
        if (Frente == true)
        {
            // Moves the player 0.8 units per second along its local x axis.
            Player.transform.Translate(0.8f * Time.deltaTime, 0, 0);
            animPlayer.SetBool("Frente", true);
            animPlayer.SetBool("Traz", false);
            animPlayer.SetBool("Parado", false);
            animPlayer.SetBool("Morre", false);
        }
        else if (Traz == true)
        {
            Player.transform.Translate(-0.8f * Time.deltaTime, 0, 0);
            animPlayer.SetBool("Frente", false);
            animPlayer.SetBool("Traz", true);
            animPlayer.SetBool("Parado", false);
        }
        else if (Parado == true)
        {
            animPlayer.SetBool("Frente", false);
            animPlayer.SetBool("Traz", false);
            animPlayer.SetBool("Parado", true);
        }
    }

    void ControlePlayerVida()
    {
        #region SE O PLAYER CHEGAR A ZERO DE VIDA
        // The check fires at 1 or less, so 1 health already counts as dead. While it holds,
        // IniciarAnim is called again every frame.
        if (Player.GetComponent<Player>().vida <= 1)
        {
            animPlayer.SetBool("Frente", false);
            animPlayer.SetBool("Traz", false);
            animPlayer.SetBool("Parado", false);
            animPlayer.SetBool("Morre", true);
            // Lets go of the buttons, so ControleEstados can't move the dead player or clear Morre.
            Frente = false;
            Traz = false;
            Parado = false;
            Player.GetComponent<Player>().IniciarAnim();
        }
        #endregion
    }

    void CameraConfig()
    {
        // Aims 0.5 units right of the target. The smooth times are SuavizacaoCameraX and
        // SuavizacaoCameraY; the second starts at 0, so the vertical follow snaps at once.
        float PosicaoCameraX = Mathf.SmoothDamp(Camera.transform.position.x, 
            ProximoTrageto.transform.position.x + 0.5f, ref velocidade.x, SuavizacaoCameraX);

        float PosicaoCameraY = Mathf.SmoothDamp(Camera.transform.position.y,
        ProximoTrageto.transform.position.y, ref velocidade.y, SuavizacaoCameraY);

        Camera.transform.position = new Vector3(PosicaoCameraX, PosicaoCameraY,
                                                    Camera.transform.position.z);
    }

    void Checar()
    {
        // Starts a jump when PodePular is set and clears the flag so the jump happens once.
        if (PodePular == true)
        {
            StartCoroutine(TempoDePulo());
            PodePular = false;
        }
    }

    public void StanciarParticula(int indice, Transform pos, float timeDestroy)
    {
        // Spawns Particulas[indice] at the position of pos and removes it after timeDestroy
        // seconds.
        GameObject particula = Instantiate(Particulas[indice], pos.transform.position, Quaternion.identity) as GameObject;
        Destroy(particula, timeDestroy);
    }
    #endregion

    #region Corotinas
    IEnumerator TempoDePulo()
    {
        somPuloPlayer.Play();
        BtnPulo.SetActive(false);
        Player.GetComponent<Animator>().SetBool("Pulando", true);
        Player.GetComponent<Animator>().SetBool("Parado", false);
        // Adds 2 upward to the current velocity. The button returns 0.43 seconds after the press
        // (0.4 + 0.03).
        Player.GetComponent<Rigidbody2D>().velocity += Vector2.up * 2;

        yield return new WaitForSeconds(0.4f);

        Player.GetComponent<Animator>().SetBool("Pulando", false);
        Player.GetComponent<Animator>().SetBool("Parado", true);

        yield return new WaitForSeconds(0.03f);
        BtnPulo.SetActive(true);
    }

    IEnumerator TempoDePuloPuxo()
    {
        // The impulse changes velocity at once by (2, 3) divided by the body's mass.
        Player.GetComponent<Rigidbody2D>().AddForce(velocidadePulo, ForceMode2D.Impulse);
        yield return new WaitForSeconds(0.04f);
        // The animator goes back to Parado after 0.04 seconds, even though the player is still in
        // the air.
        Player.GetComponent<Animator>().SetBool("Parado", true);
        Player.GetComponent<Animator>().SetBool("Pulando", false);
        Player.GetComponent<Animator>().SetBool("Frente", false);
        Player.GetComponent<Animator>().SetBool("Traz", false);

    }

    #endregion
}
