/*
 * Holds scrap as a static count that pickups, boxes and the bell change directly. Update rewrites
 * the label every frame, so any change shows on the next frame.
 */
using UnityEngine;
using TMPro;

using UnityEngine.SceneManagement;



public class GameManager : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI testoScrap;

    public static int Scrap = 0;

    void Start()
    {
        UpdateScrapUI();
    }

    void Update()
    {
        UpdateScrapUI();
    }

    public void LoadGameOverScene()
    {
        SceneManager.LoadScene("GameOver");
    }

    private void UpdateScrapUI()
    {
        testoScrap.text = Scrap.ToString();
    }
}
