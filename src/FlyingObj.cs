using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingObj : MonoBehaviour
{
    public GameObject destroyedEffect;
    private Rigidbody2D myScriptsRigidbody2D;

    public float health;
    public float damage;

    
    // Start is called before the first frame update
    void Start()
    {
        myScriptsRigidbody2D = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D colInfo)
    {
        // Each hit costs the other body's mass. A static collider, such as the ground, has no
        // rigidbody and costs nothing.
        damage = colInfo.rigidbody != null ? colInfo.rigidbody.mass : 0;
        health -= damage;

        if (health <= 0)
        {
            Destroyed();
        }

        // Every hit starts a 3-second timer, so the object is removed within 3 s of its first
        // collision even if health remains.
        StartCoroutine(Destroy());
    }

    public void Destroyed()
    {
        Debug.Log("FlyingObj Destroyed");
        GameObject temp = Instantiate(destroyedEffect, transform.position, Quaternion.identity);
        // The effect is cleaned up after 2 seconds.
        Destroy(temp, 2f);
        Destroy(gameObject);
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(3);
        Destroyed();
    }

}
