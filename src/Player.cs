/*
 * A target that only takes part in physics while the round runs; before that its collider is off
 * and gravity is zero. A hard enough hit during the round destroys the assigned player object and
 * spawns an effect. The game-over panel appears two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    public GameManager _gameManager;
    public float playerHealth;
    public float windSpeed;
    public float flyingOBJTenacity;

    public GameObject playerDeathEffect;
    public GameObject gameOverHUD;
    public GameObject player;
    
    private Rigidbody2D m_Rigidbody;
    private BoxCollider2D boxcol;

    void Start()
    {
        boxcol = GetComponent<BoxCollider2D>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (_gameManager.gameStart == false)
        {
            boxcol.enabled = false;
            m_Rigidbody.gravityScale = 0;
        }
        else
        {
            boxcol.enabled = true;
            m_Rigidbody.gravityScale = 1;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (_gameManager.gameStart == true)
        {
            // Only impacts faster than 5 units per second, relative to the other body, count.
            if(other.relativeVelocity.magnitude > 5)
            {
                Destroyed();
            }
        }
    }

    public void Destroyed()
    {
        Debug.Log("Wall Destroyed");
        Destroy(player);
        GameObject temp = Instantiate(playerDeathEffect, transform.position, Quaternion.identity);
        Destroy(temp, 2f);
        StartCoroutine(Delay());
    }


    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2);
        gameOverHUD.SetActive(true);
    }
    
}
