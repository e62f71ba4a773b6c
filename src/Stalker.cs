/*
 * Wanders to random NavMesh points on a timer and, once the player comes within followRadius,
 * chases the player for a fixed time. The follow coroutine sets a flag that Update checks before
 * starting another chase, and the wander loop checks it before each new point. The player
 * transform must be assigned, because Update reads it every frame.
 */
using UnityEngine;
using System.Collections;

public class Stalker : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private float followRadius = 10f;
    [SerializeField] private float followDuration = 10f;
    [SerializeField] private float wanderRadius = 20f;
    [SerializeField] private float wanderInterval = 5f;

    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private bool isFollowingPlayer = false;

    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        StartCoroutine(WanderRandomly());
    }

    void Update()
    {
        float distanceToPlayer = Vector3.Distance(transform.position, player.position);

        // Inizia a seguire il player solo se non sta già seguendo e se il player è nel raggio
        if (!isFollowingPlayer && distanceToPlayer <= followRadius)
        {
            // The flag is set inside FollowPlayer before its first yield. That runs during this
            // StartCoroutine call, so the next frame cannot start a second chase.
            StartCoroutine(FollowPlayer());
        }
    }

    private IEnumerator FollowPlayer()
    {
        AudioManager.inst.AudioList[9].Play();
        isFollowingPlayer = true;
        Debug.Log("Enemy started following the player.");

        float followTime = 0f;
        // Time is summed from scaled frame time, so a pause stops the count. If the player is
        // still in range when the default 10 s end, Update starts a new chase on the next frame
        // and the sound plays again.
        while (followTime < followDuration)
        {
            navMeshAgent.SetDestination(player.position);
            followTime += Time.deltaTime;
            yield return null;
        }

        Debug.Log("Enemy stopped following the player.");
        isFollowingPlayer = false;
    }

    private IEnumerator WanderRandomly()
    {
        while (true)
        {
            // While following, the wander loop only waits and leaves the chase destination alone.
            if (!isFollowingPlayer)
            {
                Vector3 randomPoint = GetRandomPoint(transform.position, wanderRadius);
                // Vector3.zero is the not-found result of GetRandomPoint, so a real point at the
                // origin is skipped too.
                if (randomPoint != Vector3.zero)  // Se è stato trovato un punto valido
                {
                    navMeshAgent.SetDestination(randomPoint);
                }
            }
            yield return new WaitForSeconds(wanderInterval);
        }
    }

    private Vector3 GetRandomPoint(Vector3 center, float radius)
    {
        UnityEngine.AI.NavMeshHit hit;
        // A random point inside a sphere of the given radius around the center is snapped to the
        // nearest NavMesh position within that same radius.
        if (UnityEngine.AI.NavMesh.SamplePosition(Random.insideUnitSphere * radius + center, out hit, radius, UnityEngine.AI.NavMesh.AllAreas))
        {
            return hit.position;
        }
        return Vector3.zero;  // Torna Vector3.zero se non è stato trovato un punto valido
    }
}
