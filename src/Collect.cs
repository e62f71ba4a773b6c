/*
 * Adds one to the shared scrap count and destroys this pickup on player contact.
 */
using UnityEngine;

public class Collect : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameManager.Scrap++;
            Destroy(gameObject);

        }
    }
}
