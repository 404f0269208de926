/*
 * Handles the menu buttons. One loads the first stage, and the other two swap which of the about
 * panel and the main panel is visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject aboutOption;
    public GameObject MainOption;
    public void PlayGame()
    {
        SceneManager.LoadScene("Stage 1");
    }
    public void About()
    {
        aboutOption.SetActive(true);
        MainOption.SetActive(false);
    }
    public void AboutExit()
    {
        aboutOption.SetActive(false);
        MainOption.SetActive(true);
    }
}
