/*
 * Takes a fixed amount of oxygen from any collider that carries PlayerOxygen, updates its bar, and
 * asks the GameManager for the GameOver scene when the oxygen hits zero.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;

    [SerializeField] private int oxygenDamage = 20; 

    private void OnTriggerEnter(Collider other)
    {
        PlayerOxygen player = other.GetComponent<PlayerOxygen>();
        if (player != null)
        {
            player.currentOxygen -= oxygenDamage;
            // Clamping keeps the value at zero or above. For example, 15 oxygen minus 20 leaves 0.
            player.currentOxygen = Mathf.Max(player.currentOxygen, 0);

            if (player.oxygen != null)
            {
                // SetMaxOxygen only writes the slider value, so the bar shows the reduced oxygen.
                player.oxygen.SetMaxOxygen(player.currentOxygen);
            }


            if (player.currentOxygen <= 0)
            {
                Debug.Log("Player oxygen depleted. Game Over!");
                gameManager.LoadGameOverScene();
            }

            AudioManager.inst.AudioList[2].Play();
        }
    }


}
