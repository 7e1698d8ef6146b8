/*
 * Keeps the player's health and bone count, clamping health to 0–100 each frame, and reacts to 2D
 * triggers by tag: collecting bones, health and weapons, starting jumps through the GamePlay
 * component, dying in water and saving a win through the Data component. IniciarAnim waits two
 * seconds, destroys the player and reloads the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	public int vida;
	public int ossosColetados = 0;
	GameObject GameplayScript;
	public AudioSource somDano;
	public List<item> Armas = new List<item>();

	void Start () {
		vida = 100;
		ossosColetados = 0;
		// Every trigger handler uses this lookup, so an object tagged GameplayScript with GamePlay
		// and Data components must exist when the scene starts.
		GameplayScript = GameObject.FindGameObjectWithTag ("GameplayScript");
	}
	
	void Update () {
		// Health of 1 or less becomes 0, and anything above 100 becomes 100; for example, 90 plus
		// a 30 pickup reads 120 until the next frame, then 100.
		if (vida <= 1) {
			vida = 0;
		} else if (vida >= 100) {
			vida = 100;
		}
		if (ossosColetados <= 0) {
			ossosColetados = 0;

		}

	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Osso") {
			ossosColetados++;
			Destroy(col.gameObject);
			GameplayScript.GetComponent<GamePlay>().somItemColetado.Play();
		}
		if (col.gameObject.tag == "Arremessador") {
			GameplayScript.GetComponent<GamePlay>().PuloArremessado();
		}
		if(col.gameObject.tag == "Foguete"){
			GameplayScript.GetComponent<GamePlay>().PuloFoguete();
		}
		if(col.gameObject.tag == "Agua"){
			vida = 0;
		}
		if (col.gameObject.tag == "Vencer"){
			MandarVitoria();
		}
		if (col.gameObject.tag == "Vida"){
			vida += 30;
			Destroy(col.gameObject);
			GameplayScript.GetComponent<GamePlay>().somItemColetado.Play();
		}
		if(col.gameObject.tag == "LataLixo"){
			Destroy(col.gameObject);
			// This takes the second entry, so Armas needs at least two items; its model is
			// activated rather than instantiated.
			GameObject novaArma = Armas[1].modelo;
			GameplayScript.GetComponent<GamePlay>().somItemColetado.Play();
			novaArma.SetActive(true);
		}
		if (col.gameObject.tag == "Arma") {
			col.gameObject.GetComponent<Gungun>().Atirar();
			// The weapon object is removed after one second and its particle clone after 0.6
			// seconds.
			Destroy(col.gameObject,1f);
			Object particula = Instantiate(GameplayScript.GetComponent<GamePlay>().Particulas[0],col.gameObject.transform.position,Quaternion.identity);
			Destroy(particula,.6f);
		}
	}
	public void Dano(int dmg){
		vida -= dmg;
	}

	private void MandarVitoria(){
		GameplayScript.GetComponent<Data>().SalvarVitoria();
	}

	public void IniciarAnim(){
		StartCoroutine(tempoMorte(2));
	}
	IEnumerator tempoMorte(float tempo){
		yield return new WaitForSeconds (tempo);
		Destroy (this.gameObject);
		Application.LoadLevel(Application.loadedLevel);
	}
}
