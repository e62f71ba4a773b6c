/*
 * Menu shown after game over: it frees the cursor, and its buttons restart the main scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public void Start()
    {
        // Sblocca e rendi visibile il cursore
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
    }

    public void retry_button()
    {
        // Audio source 0 is stopped before the main scene reloads.
        AudioManager.inst.AudioList[0].Stop();
        SceneManager.LoadScene("mainScene");
    }

    public void options_button()
    {

    }


    public void quit_button()
    {
        Application.Quit();
    }

    
}
