/*
 * Adds scrapToGive to the shared scrap count when the player enters while it is armed. Exit
 * re-arms it after secondsToWait and plays the close animation.
 */
using UnityEngine;

public class goodBox : MonoBehaviour
{
    [SerializeField] private Animator anim;
    private bool canReward = true;

    [SerializeField] private int scrapToGive;
    [SerializeField] private float secondsToWait;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && canReward)
        {
            GameManager.Scrap += scrapToGive;
            Debug.Log("Scrap Given" + GameManager.Scrap);
            anim.SetBool("playerEnter", true);
            anim.SetBool("playerExit", false);
            canReward = false;
        }
    }

    /// <summary>
    /// Re-arming happens for any leaving collider, after the wait and before the tag check. With
    /// secondsToWait at 0 it re-arms at once.
    /// </summary>
    private System.Collections.IEnumerator OnTriggerExit(Collider other)
    {
        yield return new WaitForSeconds(secondsToWait);
        canReward = true;
        if (other.CompareTag("Player"))
        {
            anim.SetBool("playerExit", true);
            anim.SetBool("playerEnter", false);
            yield return new WaitForSeconds(1);
            anim.SetBool("playerExit", false);
        }
    }


}
