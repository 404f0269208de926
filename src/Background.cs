/*
 * Drives the attached Animator's GameStart bool every frame from two flags: the GameManager's
 * gameStart and this component's own startthegame. GameManager.StartGame and the level timer both
 * set startthegame.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public GameManager _gameManager;
    public bool startthegame;
    Animator m_Animator;
    // Start is called before the first frame update
    public void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (_gameManager.gameStart == false)
        {
            m_Animator.SetBool("GameStart", false);
        }
        else if(_gameManager.gameStart == true)
        {
            m_Animator.SetBool("GameStart", true);
        }


        // This pair runs after the first, so each frame the bool ends up matching startthegame.
        if (startthegame == false)
        {
            m_Animator.SetBool("GameStart", false);
        }
        else if (startthegame == true)
        {
            m_Animator.SetBool("GameStart", true);
        }
    }
}
