/*
 * Runs a timed camera cutaway. ChamarCena points GamePlay's camera target at Trageto, sets its
 * Parado state and starts a 7-second timer. When the timer runs out, Update hands the camera back
 * to the player and destroys the cutscene object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cutscene : MonoBehaviour 
{
    public GameObject Trageto;
    public GameObject TextCutScene;
    private GameObject GamePlayScripts;
    float cronometro;
    int tempo = 7;
    private bool PodeContar;


    void Start()
    {
        GamePlayScripts = GameObject.FindGameObjectWithTag("GameplayScript");
    }

	void Update () 
    {
        // Counting only starts after ChamarCena has been called.
        if (PodeContar == true)
        {
            cronometro += Time.deltaTime;

            if (tempo <= cronometro)
            {
                cronometro = 0f;
                GamePlayScripts.GetComponent<GamePlay>().ProximoTrageto = GamePlayScripts.GetComponent<GamePlay>().Player;
                Destroy(gameObject);
            }
        }
	}

    public void ChamarCena()
    {
        GamePlayScripts.GetComponent<GamePlay>().ProximoTrageto = Trageto;
        GamePlayScripts.GetComponent<GamePlay>().Parado = true;

        PodeContar = true;
    }
}
