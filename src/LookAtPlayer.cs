/*
 * Turns this object to face the player every frame and switches its animator between standing and
 * crouching as the player enters or leaves its trigger.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private Collider cranchioCollider;
    [SerializeField] private Rigidbody rb;

    [SerializeField] private Animator anim;


    void Update()
    {
        transform.LookAt(player);
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {

            anim.SetBool("standUp", true);
            anim.SetBool("crouch", false);
            AudioManager.inst.AudioList[10].Play();
        }
    }

    /// <summary>
    /// Unity runs this trigger message as a coroutine, so the wait below does not block the frame.
    /// </summary>
    private System.Collections.IEnumerator OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            anim.SetBool("crouch", true);
            anim.SetBool("standUp", false);
            yield return new WaitForSeconds(.5f);
            // After half a second both flags are false, which leaves the animator in neither pose.
            anim.SetBool("crouch", false);
        }
    }

}
