/*
 * Refills oxygen for each PlayerOxygen inside the trigger, one coroutine per player. The set
 * records who is inside, and each coroutine both loops on membership in that set and is stopped on
 * exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SafeZone : MonoBehaviour
{
    /// <summary>
    /// The set makes a second enter from another collider of the same player start no new refill.
    /// </summary>
    private HashSet<PlayerOxygen> playersInZone = new HashSet<PlayerOxygen>();
    // Each listed player's refill coroutine, stopped when the player leaves.
    private Dictionary<PlayerOxygen, Coroutine> refills = new Dictionary<PlayerOxygen, Coroutine>();

    [SerializeField] private int oxygenRefillRate = 8;
    [SerializeField] private float refillInterval = 1f;

    private void OnTriggerEnter(Collider other)
    {
        PlayerOxygen player = other.GetComponent<PlayerOxygen>();
        if (player != null && !playersInZone.Contains(player))
        {
            playersInZone.Add(player);
            // The dictionary entry is overwritten on each new entry, so it always holds the
            // current coroutine.
            refills[player] = StartCoroutine(RefillOxygen(player));
            Debug.Log("Player entered SafeZone, starting oxygen refill.");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        PlayerOxygen player = other.GetComponent<PlayerOxygen>();
        if (player != null)
        {
            // Remove returns false for a player who was never added, so only listed players have a
            // coroutine to stop.
            if (playersInZone.Remove(player))
            {
                StopCoroutine(refills[player]);
            }
            Debug.Log("Player exited SafeZone, stopping oxygen refill.");
        }
    }

    private IEnumerator RefillOxygen(PlayerOxygen player)
    {
        // The first refill is immediate on entry. Leaving removes the player and stops the loop.
        while (playersInZone.Contains(player))
        {
            // The refill is capped at the maximum. For example, 95 plus 8 gives 100, not 103.
            player.currentOxygen = Mathf.Min(player.currentOxygen + oxygenRefillRate, player.MaxOxygen);

            if (player.oxygen != null)
            {
                // SetMaxOxygen only moves the slider value, which here shows the refilled oxygen.
                player.oxygen.SetMaxOxygen(player.currentOxygen);
            }

            yield return new WaitForSeconds(refillInterval);
        }
    }
}
