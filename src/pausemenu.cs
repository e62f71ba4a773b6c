/*
 * Toggles pause with Escape: the pause canvas and HUD swap, the cursor is freed or locked again,
 * and time is frozen or resumed. The resume button goes through the same unpause path, so every
 * way back sets the same state.
 */
using UnityEngine;

public class pausemenu : MonoBehaviour
{

    [SerializeField] private GameObject pauseCanvas;
    [SerializeField] private GameObject hud;
    private bool isPaused;

    public void Awake()
    {
        isPaused = false;
        // The pause canvas starts hidden.
        pauseCanvas.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPaused)
            {
                pause();
            }
            else
            {
                unpause();
            }
        }
    }

    private void pause()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
        pauseCanvas.SetActive(true);
        hud.SetActive(false);
        isPaused = true;
        // A time scale of 0 stops FixedUpdate, scaled delta time and WaitForSeconds, which freezes
        // movement and every timed coroutine. Update still runs, so Escape keeps working.
        Time.timeScale = 0;
    }

    private void unpause()
    {
        // Nascondi il cursore e blocca il mouse per il gioco
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        pauseCanvas.SetActive(false);
        hud.SetActive(true);
        isPaused = false;
        Time.timeScale = 1;
    }
    public void resume_button()
    {
        Debug.Log("Unpaused");
        unpause();
    }

    public void quit_button()
    {
        Debug.Log("Quitted");
        Application.Quit();
    }
}
