/*
 * Counts frame time and, once 120 seconds have passed, resets the count and calls ShowAds on the
 * Propaganda component of the same object, so an ad shows every 120 seconds.
 */
using UnityEngine;

public class Ads : MonoBehaviour
{
	private float cronometro;
    private int temp = 120;
	
	// Update is called once per frame
	void Update ()
	{
        CronometroUpdate();
	}

    private void CronometroUpdate()
    {
        cronometro += Time.deltaTime;

        if (temp <= cronometro)
        {
            cronometro = 0f;
            Controle(true);
        }
    }

    private void Controle(bool show)
    {
        if (show == true)
        {
            GetComponent<Propaganda>().ShowAds();
        }
    }
}
