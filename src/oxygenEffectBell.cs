/*
 * Plays the particle effect only while the player is inside this trigger, and keeps it stopped at
 * start.
 */
using UnityEngine;

public class oxygenEffectBell : MonoBehaviour
{
    [SerializeField] private ParticleSystem particles;
    private void Start()
    {
        particles.Stop();   
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            particles.Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            particles.Stop();
        }
    }
}
