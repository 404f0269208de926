/*
 * Copies the GameManager's gameStart flag into the Animator's GameStart bool each frame, so the
 * HUD animation follows the round state.
 */
using UnityEngine;

public class moveAwayHUD : MonoBehaviour
{
    public GameManager _gameManager;

    public bool startthegame;
    Animator m_Animator;
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_gameManager.gameStart == false)
        {
            m_Animator.SetBool("GameStart", false);
        }
        else if (_gameManager.gameStart == true)
        {
            m_Animator.SetBool("GameStart", true);
        }
    }
}
