using UnityEngine;

/// <summary>
/// Spawns at most maxObjects prefabs, one per spawnDelay, at random points in a circle around
/// itself.
/// </summary>
public class PrefabSpawner : MonoBehaviour
{
    public GameObject prefabToSpawn;  // Le prefab à instancier
    public float spawnRadius = 5f;   // Rayon autour de l'objet où les prefabs peuvent apparaître
    public float spawnDelay = 1f;    // Délai entre chaque apparition
    public int maxObjects = 20;      // Nombre maximum de prefabs à générer

    private int objectsSpawned = 0;  // Compteur des prefabs générés

    void Start()
    {
        // Lancer l'appel répété pour spawner les prefabs
        InvokeRepeating("SpawnPrefab", 0f, spawnDelay);
    }

    void SpawnPrefab()
    {
        // Vérifier si le nombre maximum d'objets a été atteint
        if (objectsSpawned >= maxObjects)
        {
            // Reached on the call after the last spawn, so the repeat runs one extra time before
            // stopping.
            CancelInvoke("SpawnPrefab");  // Arrêter l'InvokeRepeating une fois que le max d'objets est atteint
            return;
        }

        // Générer une position aléatoire autour de l'objet actuel dans un cercle de rayon défini
        Vector2 randomPosition = Random.insideUnitCircle * spawnRadius;

        // Calculer la position de spawn en tenant compte de la position de l'objet actuel
        Vector3 spawnPosition = (Vector2)transform.position + randomPosition;

        // Instancier le prefab à la position calculée
        Instantiate(prefabToSpawn, spawnPosition, Quaternion.identity);

        // Incrémenter le compteur d'objets générés
        objectsSpawned++;
    }
}
