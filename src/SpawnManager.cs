using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    // Lista degli oggetti da spawnare
    public GameObject[] oggettiDaSpawnare;

    // Lista delle aree in cui possono spawnare
    public Transform[] areeSpawn;

    // Intervallo tra gli spawn in secondi
    public float intervalloSpawn = 2f;

    /// <summary>
    /// InvokeRepeating starts immediately and reads intervalloSpawn only once, so changing it later
    /// has no effect.
    /// </summary>
    void Start()
    {
        // Richiama la funzione SpawnOggetto ripetutamente
        InvokeRepeating("SpawnOggetto", 0f, intervalloSpawn);
    }

    /// <summary>
    /// An empty array would fail on index 0, hence the guard. Integer Random.Range excludes the
    /// max, so indices stay in 0..Length-1.
    /// </summary>
    void SpawnOggetto()
    {
        // Verifica che ci siano almeno un'area e un oggetto configurati
        if (areeSpawn.Length == 0 || oggettiDaSpawnare.Length == 0)
        {
            Debug.LogWarning("Nessuna area o oggetto configurato per lo spawn!");
            return;
        }

        // Seleziona un'area casuale
        int indiceArea = Random.Range(0, areeSpawn.Length);
        Transform areaSelezionata = areeSpawn[indiceArea];

        // Ottieni una posizione casuale all'interno dell'area
        Vector3 posizioneRandom = GeneraPosizioneCasuale(areaSelezionata);

        // Seleziona un oggetto casuale
        int indiceOggetto = Random.Range(0, oggettiDaSpawnare.Length);

        // Instanzia l'oggetto nella posizione casuale
        Instantiate(oggettiDaSpawnare[indiceOggetto], posizioneRandom, Quaternion.identity);
    }

    Vector3 GeneraPosizioneCasuale(Transform area)
    {
        // Ottieni i limiti dell'area (bounds del collider)
        Collider collider = area.GetComponent<Collider>();

        if (collider == null)
        {
            Debug.LogError("L'area di spawn non ha un Collider!");
            return area.position; // Usa la posizione dell'area come fallback
        }

        // These are world-space axis-aligned bounds, so for a rotated collider a point can fall
        // outside its real shape.
        Vector3 min = collider.bounds.min;
        Vector3 max = collider.bounds.max;

        // Genera una posizione casuale all'interno dei limiti del collider
        float x = Random.Range(min.x, max.x);
        // Height is random too, so objects can appear anywhere between the bounds' bottom and top.
        float y = Random.Range(min.y, max.y);
        float z = Random.Range(min.z, max.z);

        return new Vector3(x, y, z);
    }
}
