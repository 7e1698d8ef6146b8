/*
 * Keeps the bone total in PlayerPrefs under "valor". In LevelSelect it shows the saved total. In
 * Level1 to Level3 it copies the player's ossosColetados each frame, so that Salvar or
 * SalvarVitoria can add it to the stored total before going back to LevelSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data : MonoBehaviour 
{
    public int moedas;
    public Text valor;
    public Text diaSalvo;
    GameObject Player;

    // Use this for initialization
	void Start ()
    {
        // For any other scene name Player stays null; Update only reads it in the three level
        // scenes.
        if (Application.loadedLevelName == "LevelSelect")
        {
            if (PlayerPrefs.HasKey("valor"))
            {
                moedas = PlayerPrefs.GetInt("valor");
                valor.text = moedas.ToString();
            }
        }
        else if (Application.loadedLevelName == "Level1")
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        else if (Application.loadedLevelName == "Level2")
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        else if (Application.loadedLevelName == "Level3")
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level3")
        {
            moedas = Player.GetComponent<Player>().ossosColetados;
        }
	}

    public void Salvar()
    {
        if (PlayerPrefs.HasKey("valor"))
        {
            // Adds this run's bones to the stored total: a stored 10 plus 7 collected saves 17.
            PlayerPrefs.SetInt("valor", PlayerPrefs.GetInt("valor") + moedas);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("valor", moedas);
            PlayerPrefs.Save();
        }

        Application.LoadLevel("LevelSelect");
    }

    public void SalvarVitoria()
    {
        if (PlayerPrefs.HasKey("valor"))
        {
            // When a total already exists, a win adds a fixed 5 instead of the collected bones;
            // only a first save stores moedas.
            PlayerPrefs.SetInt("valor", PlayerPrefs.GetInt("valor") + 5);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("valor", moedas);
            PlayerPrefs.Save();
        }

        Application.LoadLevel("LevelSelect");
    }

    public void ApagarSave()
    {
        // Clears every PlayerPrefs key, not only "valor", and then shows an ad through the
        // Propaganda component on this object.
        PlayerPrefs.DeleteAll();
        GetComponent<Propaganda>().ShowAds();
    }

}
