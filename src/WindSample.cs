/*
 * A trigger area that, during the round, pushes each FlyingObj-tagged body inside it.
 */
using UnityEngine;

public class WindSample : MonoBehaviour
{

    public GameManager _gameManager;
    // Start is called before the first frame update
    public void Start()
    {
        
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (_gameManager.gameStart == true)
        {
            if (other.tag == "FlyingObj")
            {
                Debug.Log("Object is in trigger");
                // Applies a fresh random force within the level's wind ranges on every physics
                // step the object stays inside.
                other.GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(_gameManager.xMinWindSpeed, _gameManager.xMaxWindSpeed), Random.Range(_gameManager.yMinWindSpeed, _gameManager.yMaxWindSpeed), 0));
            }
        }
    }
}
