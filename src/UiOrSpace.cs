/*
 * Holds a reference to the GameManager and adds no behavior of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UiOrSpace : MonoBehaviour
{
    public GameManager _gameManager;
}
