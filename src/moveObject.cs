/*
 * Slides the object along its local x axis while a flag is set: volte moves it back at voltar,
 * avance forward at avancar, and each flag clears about half a second later.
 */
using UnityEngine;
using System.Collections;

public class moveObject : MonoBehaviour {
	public float avancar, voltar;
	public float velocidade;
	public bool volte;
	public bool avance;
	
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

		if (volte) {
			transform.Translate (-voltar * Time.deltaTime, 0, 0);
			// A new coroutine starts every frame the flag stays set, and the earliest one clears
			// it; volte wins if both are true.
			StartCoroutine(conteAVolta());
		} else if (avance) {
			transform.Translate (avancar * Time.deltaTime, 0, 0);
			StartCoroutine(conteAIda());
		}
	}

	IEnumerator conteAVolta(){
		yield return new WaitForSeconds (.5f);
		volte = false;
	}
	
	IEnumerator conteAIda(){
		yield return new WaitForSeconds (.5f);
		avance = false;
	}

	
}
