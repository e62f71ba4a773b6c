/*
 * Main menu that frees the cursor, starts the main scene with menu music stopped, or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    public void Start()
    {
        // Sblocca e rendi visibile il cursore
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
    }

    public void start_button()
    {
        SceneManager.LoadScene("mainScene");

        Debug.Log("Start");
        // LoadScene finishes on a later frame, so the lines after it still run in this one.
        AudioManager.inst.AudioList[0].Stop();

    }

    public void options_button()
    {
        Debug.Log("Options");
    }

    public void exit_button()
    {
        Application.Quit();
        Debug.Log("skill issue");
    }
}
