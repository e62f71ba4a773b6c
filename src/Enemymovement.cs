using UnityEngine;
using System.Collections;

/// <summary>
/// Wanders to random map points and, on a timer, chases the player for 5 seconds out of every 20.
/// </summary>
public class Enemymovement : MonoBehaviour
{
    public Transform player;
    public Vector2 mapBounds;
    public float stopDistance = 2f;

    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Vector3 targetPosition;
    private bool chasingPlayer = false;

    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        SetRandomTargetPosition();
        StartCoroutine(SwitchToPlayerEvery20Seconds());
        navMeshAgent.updateUpAxis = false;
    }

    void Update()
    {
        if (chasingPlayer)
        {
            ChasePlayer();
        }
        else
        {
            // Se non è in caccia, il nemico rimane fermo o cerca nuovi punti
            if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance < 0.5f)
            {
                // Repicked only once the path is computed, because remainingDistance is not
                // meaningful while pathPending is true.
                SetRandomTargetPosition();
            }
        }
    }

    /// <summary>
    /// mapBounds are half-extents around the world origin, and the random y becomes the z
    /// coordinate. For example, (50, 30) gives x in -50..50 and z in -30..30.
    /// </summary>
    private void SetRandomTargetPosition()
    {
        // Genera una posizione casuale dentro i limiti della mappa
        float x = Random.Range(-mapBounds.x, mapBounds.x);
        float y = Random.Range(-mapBounds.y, mapBounds.y);

        targetPosition = new Vector3(x, transform.position.y, y);  // Mantiene l'asse Y fisso
        navMeshAgent.SetDestination(targetPosition);
    }

    private void ChasePlayer()
    {
        // Corri verso il giocatore fino a una certa distanza
        if (Vector3.Distance(transform.position, player.position) > stopDistance)
        {
            navMeshAgent.SetDestination(player.position);
        }
        else
        {
            navMeshAgent.ResetPath();  // Ferma il movimento quando è abbastanza vicino
        }

        // The chase sound is kept looping by replaying it whenever it stops; nothing here stops it
        // when the chase ends.
        if (!AudioManager.inst.AudioList[4].isPlaying)
            AudioManager.inst.AudioList[4].Play();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.inst.AudioList[5].Play();
        }
    }

    private IEnumerator SwitchToPlayerEvery20Seconds()
    {
        while (true)
        {
            // Each cycle is 15 s of wandering, then 5 s of chasing, for 20 s per loop.
            yield return new WaitForSeconds(15f);  // Aspetta 15 secondi

            chasingPlayer = true;  // Cambia comportamento per seguire il giocatore

            yield return new WaitForSeconds(5f);

            chasingPlayer = false;  // Ripristina comportamento per camminare sulla mappa
            SetRandomTargetPosition();  // Torna a camminare sulla mappa
        }
    }
}
