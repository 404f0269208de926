/*
 * Lets the player drag a ball tied to a hook by a spring joint, then fling it. While the mouse is
 * held, the ball is kinematic and follows the cursor within a radius of the hook. On release the
 * joint is cut after a short delay. Two seconds later the next ball is shown, or the scene
 * reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Ball : MonoBehaviour
{
    public Rigidbody2D redball;
    public Rigidbody2D hook;
    private bool isPressed;

    public float releaseTime = .15f;
    public float maxDragDistance = 2f;
    public GameObject nextBall;

    void Update () {
        if (isPressed)
        {
                Vector2 redballPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (Vector3.Distance(redballPos, hook.position) > maxDragDistance) {

                    // Clamps the ball to a circle around the hook. With the hook at (0,0) and the
                    // cursor at (3,4), the cursor is 5 away, so a limit of 2 puts the ball at
                    // (1.2,1.6).
                    redball.position = hook.position + (redballPos - hook.position).normalized * maxDragDistance;
                
                }else
                {
                    redball.position = redballPos;
                }
            
        }
    }
    void OnMouseDown() {
        isPressed = true;
        redball.isKinematic = true;
    }
    void OnMouseUp() 
    {
        isPressed = false;
        redball.isKinematic = false;

        StartCoroutine(Release());
    }

    IEnumerator Release (){
        yield return new WaitForSeconds(releaseTime);
        
        GetComponent<SpringJoint2D>().enabled = false;
        this.enabled = false;

        yield return new WaitForSeconds(2f);
        
        if (nextBall != null)
        {
            nextBall.SetActive(true);
        }else
        {
            // The static counter keeps its value across the reload, so it is zeroed before the
            // enemies count themselves again in Start.
            Enemy.EnemiesAlive = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        
    }
}
