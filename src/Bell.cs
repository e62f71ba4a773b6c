/*
 * Runs a safe-zone meter that drains on a timer and loads the GameOver scene at zero, while a
 * player standing in the trigger trades scrap for points. Start fills the meter and starts the
 * drain coroutine, and the first entry starts a refill coroutine. Both coroutines write the same
 * points value and slider, and the scrap comes from the static GameManager count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Bell : MonoBehaviour
{
    [SerializeField] private Slider safeZoneSlider;
    [SerializeField] private float maxSafeZonePoints = 100f;
    [SerializeField] private float safeZonePoints = 100f;

    [SerializeField] private float depletionRate = 0.5f;    
    [SerializeField] private float refillAmount = 4f;      
    [SerializeField] private float refillInterval = 0.5f;   
    private bool playerInZone = false;
    private Coroutine refillRoutine;

    void Start()
    {
        // The meter always starts full, whatever safeZonePoints holds in the inspector.
        safeZonePoints = maxSafeZonePoints;

        if (safeZoneSlider != null)
        {
            safeZoneSlider.maxValue = maxSafeZonePoints;
            safeZoneSlider.value = safeZonePoints;
        }

        StartCoroutine(DepleteSafeZonePoints());
    }

    IEnumerator DepleteSafeZonePoints()
    {
        do
        {
            // Each drain step waits first, so with the defaults of 0.5 points every 2 s a full
            // meter of 100 takes 200 steps, or 400 seconds, to empty.
            yield return new WaitForSeconds(2f);

            safeZonePoints -= depletionRate;
            safeZonePoints = Mathf.Max(safeZonePoints, 0);
            UpdateSafeZoneBar();

        } while (safeZonePoints > 0);

        Debug.Log("SafeZone depleted! Loading GameOver scene...");
        SceneManager.LoadScene("GameOver");  
    }

    IEnumerator RefillSafeZonePoints()
    {
        while (true)
        {
            // Each pass spends one scrap for refillAmount points, capped at the maximum. With the
            // defaults, ten scrap restore 40 points in 5 s.
            if (playerInZone && GameManager.Scrap > 0)
            {
                GameManager.Scrap--;
                safeZonePoints += refillAmount;
                safeZonePoints = Mathf.Min(safeZonePoints, maxSafeZonePoints);
                UpdateSafeZoneBar();

                Debug.Log($"SafeZone refilled! Current Scrap: {GameManager.Scrap}, SafeZone Points: {safeZonePoints}");
            }
            yield return new WaitForSeconds(refillInterval);
        }
    }

    void UpdateSafeZoneBar()
    {
        safeZoneSlider.value = safeZonePoints;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInZone = true;
            Debug.Log("Player entered SafeZone.");
            // The null check keeps a single refill loop across repeated entries. Leaving only
            // clears the flag, and the loop keeps polling it.
            if (refillRoutine == null)
            {
                refillRoutine = StartCoroutine(RefillSafeZonePoints());
            }
            AudioManager.inst.AudioList[3].Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInZone = false;
            Debug.Log("Player exited SafeZone.");
        }
    }
}
