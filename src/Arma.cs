/*
 * Fires a shot: Tiro sets the animator's "Tiro" flag, clears "Normal" and restores both after
 * 0.004 seconds, while a separate coroutine spawns the bala prefab 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Arma : MonoBehaviour
{
    public GameObject bala;
    public Transform spaw;
    public Animator anim;

    void Start()
    {
        // Replaces any Inspector-assigned anim with this object's Animator.
        anim = GetComponent<Animator>();
    }

    public void Tiro()
    {
        try
        {
            StartCoroutine(TiroSpeed());
            anim.SetBool("Tiro", true);
            anim.SetBool("Normal", false);
            StartCoroutine(Animacao());
        }
        catch(System.Exception)
        {}
    }
    IEnumerator Animacao()
    {
        yield return new WaitForSeconds(0.004f);
        anim.SetBool("Tiro", false);
        anim.SetBool("Normal", true);
    }
    IEnumerator TiroSpeed()
    {
        yield return new WaitForSeconds(0.2f);
        // Spawns with identity rotation, ignoring spaw's orientation.
        Instantiate(bala, spaw.transform.position, Quaternion.identity);
    }
}
