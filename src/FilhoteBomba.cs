/*
 * Runs a walking bomb that moves toward +x at 1 unit per second and sets its Animator to the
 * forward walk every frame. When it touches a Gato or an Inimigo it explodes. It spawns GamePlay's
 * Particulas[0] at the target, destroys itself and the target, and leaves the effect for 3
 * seconds. The GamePlay object is found by the GameplayScript tag in Start.
 */
using UnityEngine;

public class FilhoteBomba : MonoBehaviour 
{
    public Animator anim;
    public GameObject GamePlayScript;
	// Use this for initialization
	void Start () 
    {
        anim = GetComponent<Animator>();
        GamePlayScript = GameObject.FindGameObjectWithTag("GameplayScript");
	}
	
	// Update is called once per frame
	void Update () 
    {
        Chamar();
	}

    void Chamar()
    {
        transform.Translate(1 * Time.deltaTime, 0, 0);
        anim.SetBool("Frente", true);
        anim.SetBool("Traz", false);
        anim.SetBool("Pulando", false);
        anim.SetBool("Parado", false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Gato")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            // A Gato stays for one more second before it is removed, while an Inimigo that
            // triggers the bomb is removed at once.
            Destroy(col.gameObject, 1f);
            Destroy(particula, 3);
        }
        if (col.gameObject.tag == "Inimigo")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            Destroy(col.gameObject);
            Destroy(particula, 3);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // A solid collision with an Inimigo also removes the enemy after one second instead of at
        // once.
        if (col.gameObject.tag == "Inimigo")
        {
            GameObject particula = Instantiate(GamePlayScript.GetComponent<GamePlay>().Particulas[0],
                        col.gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(this.gameObject);
            Destroy(col.gameObject, 1f);
            Destroy(particula, 3);
        }
    }
}
