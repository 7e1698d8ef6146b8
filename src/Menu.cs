/*
 * Handles menu buttons: each handler plays the click sound, then loads a scene by name or quits.
 * The AntiMenu methods go to Menu or quit, and MenuSair goes back to Ante-Menu. Level1 to Level5
 * load scenes of the same names, which must be included in the build settings.
 */
using UnityEngine;

public class Menu : MonoBehaviour 
{
    public AudioSource somClick;

    public void AntiMenuJogar()
    {
        somClick.Play();
        Application.LoadLevel("Menu");
    }

    public void AntiMenuSair()
    {
        somClick.Play();
        Application.Quit();
    }


    #region Botoes dos textos

    public void MenuJogar()
    {
        somClick.Play();
        Application.LoadLevel("LevelSelect");
    }

    public void MenuSair()
    {
        somClick.Play();
        Application.LoadLevel("Ante-Menu");
    }

    #endregion

    #region LEVELS TEXTOS
    public void Level1()
    {
        somClick.Play();
        Application.LoadLevel("Level1");
    }
    public void Level2()
    {
        somClick.Play();
        Application.LoadLevel("Level2");
    }
    public void Level3()
    {
        somClick.Play();
        Application.LoadLevel("Level3");
    }
    public void Level4()
    {
        somClick.Play();
        Application.LoadLevel("Level4");
    }
    public void Level5()
    {
        somClick.Play();
        Application.LoadLevel("Level5");
    }

    #endregion
}
