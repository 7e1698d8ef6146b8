using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Bobs the object every 1 second, up 0.4 times the frame time, then back down after 0.003 seconds.
/// </summary>
public class Objeto : MonoBehaviour
{
	void Start(){
 
    }
 
    void Update(){
    	cronometro += Time.deltaTime;

      if (temp <= cronometro)
      {
        cronometro = 0f;
        // Distance depends on that frame's deltaTime; animar takes the same distance back down.
        float subida = 0.4f * Time.deltaTime;
        transform.Translate(0, subida, 0);
        StartCoroutine(animar(subida));
      }
    }
 
    IEnumerator animar(float descida)
    {
         yield return new WaitForSeconds (0.003f);
         transform.Translate(0, -descida, 0);
    }
  
   float cronometro;
  	int temp = 1;
}
