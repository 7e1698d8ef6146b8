using UnityEngine;

/// <summary>
/// Hides this object 20 seconds after it first updates; the timer never resets, so re-enabling it
/// hides it again on the next frame.
/// </summary>
public class Escudo : MonoBehaviour
{
	private float cronometro;
    private int temp = 20;

	// Update is called once per frame
	void Update ()
	{
        cronometro += Time.deltaTime;

        if (temp <= cronometro)
        {
            gameObject.SetActive(false);
        }
	}
}
