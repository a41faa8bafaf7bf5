/*
 * Spawns one enemy copy at spawnPoint's position and rotation on start.
 */
using UnityEngine;

public class SpawnAI : MonoBehaviour
{
    public GameObject enemy;
    public Transform spawnPoint;
    void Start()
    {
        Instantiate(enemy, spawnPoint.position, spawnPoint.rotation);
    }
}
