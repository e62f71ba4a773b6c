using UnityEngine;

/// <summary>
/// Wanders to random map points and chases only while the player is inside its trigger, swapping
/// model and sound.
/// </summary>
public class Siren : MonoBehaviour
{
    public Transform player;
    public Vector2 mapBounds;
    public float stopDistance = 2f;

    [SerializeField] private GameObject sirenaNorm;
    [SerializeField] private GameObject sirenaFreaky;

    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Vector3 targetPosition;
    private bool chasingPlayer = false;

    void Start()
    {
        // Sound 7 is unmuted only during a chase, and sound 6 is muted during it.
        AudioManager.inst.AudioList[7].mute = true;
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        SetRandomTargetPosition();

        sirenaNorm.SetActive(true);
        sirenaFreaky.SetActive(false);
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
                SetRandomTargetPosition();
            }
        }
    }

    private void SetRandomTargetPosition()
    {
        // Genera una posizione casuale dentro i limiti della mappa
        float x = Random.Range(-mapBounds.x, mapBounds.x);
        // mapBounds are half-extents around the origin, and the random y becomes the z coordinate.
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
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            chasingPlayer = true;
            AudioManager.inst.AudioList[6].mute = true;
            AudioManager.inst.AudioList[7].mute = false;
            sirenaNorm.SetActive(false);
            sirenaFreaky.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            chasingPlayer = false;  // Ripristina comportamento per camminare sulla mappa
            // A new random target on exit stops the siren from heading for the player's last
            // position.
            SetRandomTargetPosition();  // Torna a camminare sulla mappa
            AudioManager.inst.AudioList[6].mute = false;
            AudioManager.inst.AudioList[7].mute = true;
            sirenaNorm.SetActive(true);
            sirenaFreaky.SetActive(false);
        }
    }
}
