/*
 * Takes 15 oxygen from a player who enters while it is armed, then plays its open animation. Exit
 * re-arms it after a delay and plays the close animation.
 */
using UnityEngine;

public class evilBox : MonoBehaviour
{
    [SerializeField] private Animator anim;
    private bool canReward = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && canReward)
        {
            // A collider tagged Player is expected to carry PlayerOxygen and an oxygen bar.
            PlayerOxygen ox = other.GetComponent<PlayerOxygen>();

            ox.currentOxygen -= 15;
            ox.currentOxygen = Mathf.Max(ox.currentOxygen, 0);
            ox.oxygen.SetMaxOxygen(ox.currentOxygen);

            Debug.Log("Botteh");
            anim.SetBool("playerEnter", true);
            anim.SetBool("playerExit", false);
            canReward = false;
        }
    }

    /// <summary>
    /// Any collider leaving re-arms the box after 10 seconds, before the tag check. The close flag
    /// is cleared one second later.
    /// </summary>
    private System.Collections.IEnumerator OnTriggerExit(Collider other)
    {
        yield return new WaitForSeconds(10);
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
