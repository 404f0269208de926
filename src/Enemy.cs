using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour
{
    public GameObject deathEffect;
    public float health = 4f;
    /// <summary>
    /// Shared by all enemies and kept across scene loads. Each Start adds one.
    /// </summary>
    public static int EnemiesAlive = 0;
    // Destroy takes effect at the frame's end, so a second hit in the same step must not die again.
    bool isDead;
    // Start is called before the first frame update
    void Start()
    {
        EnemiesAlive++;
    }

    private void OnCollisionEnter2D(Collision2D colInfo) {

        // health here is an impact-speed threshold. It is never reduced by hits.
        if (colInfo.relativeVelocity.magnitude > health && !isDead)
        {
            Die();
        }
    }


    void Die (){
        isDead = true;
        Instantiate(deathEffect, transform.position, Quaternion.identity);
        EnemiesAlive --;

        if (EnemiesAlive <= 0)
        {
            Debug.Log("LEVEL WON!");
            SceneManager.LoadScene("2");
        }

        Destroy(gameObject);
    }
}
