/*
 * Stores inspector-set settings for spawning cars: a pool name, a spawn point, route endpoints and
 * the last spawned car.
 */
using UnityEngine;
using PathologicalGames;

public class AICarsSpawner : MonoBehaviour {
    public string poolName;
    private string activeCar;
    public Transform CarsSpawnPoint;
    public GameObject LastSpawnedCar;
    public bool spawnMore = true;

    public Transform startPoint;
    public Transform endPoint;

    void Start () {
    }
    void Update()
    {

    }
}
