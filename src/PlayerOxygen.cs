using UnityEngine;

/// <summary>
/// Drains 1 oxygen per second from MaxOxygen, so 100 lasts 100 s without refills. Damage, the boxes
/// and SafeZone write currentOxygen directly.
/// </summary>
public class PlayerOxygen : MonoBehaviour
{


    public int MaxOxygen = 100;
    public int currentOxygen;

    public Oxygen oxygen;  // Riferimento alla barra dell'ossigeno

    [SerializeField] private GameManager gameManager;

    void Start()
    {
        currentOxygen = MaxOxygen;
        oxygen.SetMaxOxygen(MaxOxygen);

        // Avvia la riduzione dell'ossigeno ogni secondo
        StartCoroutine(DecreaseOxygenOverTime());
    }

    private System.Collections.IEnumerator DecreaseOxygenOverTime()
    {
        // The loop ends once oxygen reaches zero, and later refills do not restart the drain.
        while (currentOxygen > 0)
        {
            yield return new WaitForSeconds(1f);  // Attendi 1 secondo
            DecreaseOxygen(1);  // Diminuisci l'ossigeno di 1 unità ogni secondo
        }
    }

    private void DecreaseOxygen(int amount)
    {
        currentOxygen -= amount;
        currentOxygen = Mathf.Max(currentOxygen, 0);

        // The scene load takes effect after this frame, so the bar update below still runs.
        if (currentOxygen <= 0)
        {
            Debug.Log("Player oxygen depleted. Game Over!");
            gameManager.LoadGameOverScene();
        }

        oxygen.SetMaxOxygen(currentOxygen);  // Aggiorna la barra dell'ossigeno
    }
}
