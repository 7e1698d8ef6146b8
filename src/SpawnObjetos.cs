/*
 * Spawns copies of modelo at saida every six seconds until quantidadeSpawns reaches zero.
 */
using UnityEngine;

public class SpawnObjetos : MonoBehaviour {
	public GameObject modelo;
	public Transform saida;
	public int quantidadeSpawns;
	private float cronometro;
	private int minSpawns = 1;
	private int temp = 6;
	// Update is called once per frame
	void Update () {
		cronometro += Time.deltaTime;
		if (quantidadeSpawns >= minSpawns) {
			// The timer resets only when a spawn fires, so with quantidadeSpawns 3 spawns happen
			// near 6, 12 and 18 seconds.
			if(temp <= cronometro){
				cronometro = 0;
				Instantiate(modelo, saida.transform.position, Quaternion.identity);
				quantidadeSpawns -= 1;
			}
		}
	}
}
