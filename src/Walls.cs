/*
 * A placeable wall with health. Before the round it can be dragged with the mouse and only its
 * rotation is frozen; once the round starts it moves freely. Hits from objects tagged FlyingObj
 * wear its health down, and Update destroys it once health reaches zero. Clicking it while selling
 * mode is on refunds its price and removes it.
 */
using UnityEngine;

public class Walls : MonoBehaviour
{
    public float health;
    public float damage;

    public int wallStrength;
    public int price;

    public GameObject destroyedEffect;
    public GameManager _gameManager;
    private Rigidbody2D m_Rigidbody;
    private Vector3 offset;

    private void Start() {
        // Looks the manager up by object name, so copies spawned at runtime by GameManager.Spawn
        // still get one.
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }
    private void Update()
    {
        if (health <= 0)
        {
            Destroyed();
        }

        if (_gameManager.gameStart==false)
        {
            m_Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        else if (_gameManager.gameStart == true)
        {
            m_Rigidbody.constraints = RigidbodyConstraints2D.None;
        }
    }

    void OnCollisionEnter2D(Collision2D colInfo)
    {
        //for particle effect test
        Debug.Log("collided on ground");
        if (colInfo.gameObject.tag == "FlyingObj")
        {
            // Half the strength is a float. With speed 10, mass 2 and strength 4: 10/4 + 2/2 = 3.5.
            // A strength of 5 divides the mass by 2.5.
            damage = colInfo.relativeVelocity.magnitude / wallStrength + (colInfo.rigidbody.mass/(wallStrength/2f));
            health -= damage;
        }
    }

    public void Destroyed()
    {
        Debug.Log("Wall Destroyed");
        GameObject temp = Instantiate(destroyedEffect, transform.position, Quaternion.identity);
        Destroy(temp, 2f);
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        Debug.Log("Lifting2213123123");
        if (_gameManager.gameStart == false)
        {
            // Stores the gap between the wall and the cursor at depth 10, so dragging keeps the
            // grab point instead of snapping the wall's center to the cursor.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            Debug.Log("Lifting");
        }

        if (_gameManager.canSellWall == true) {
            // The refund uses this wall's own price field, not the manager's current price.
            _gameManager.playerCurrency = _gameManager.playerCurrency + price;
            Destroy(gameObject);
        }

    }
    void OnMouseDrag()
    {
        if (_gameManager.gameStart == false)
        {
            Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
            transform.position = Camera.main.ScreenToWorldPoint(newPosition) + offset;
        }
    }
}
