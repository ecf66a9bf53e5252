/*
 * Spawns a random enemy prefab at a random height beside this object whenever a timer reaches
 * frequencySpawn. The timer runs faster as GameSpeed rises.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> enemyPrefabs;
    [SerializeField]
    private float frequencySpawn = 1;
    private float countTimeSpawn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Time is scaled by (1 + game speed); for example, at speed 2 an interval of 1 passes in
        // about a third of a second.
        countTimeSpawn += Time.deltaTime + GameSpeed.singleton.GetSpeed() * Time.deltaTime;

        if(countTimeSpawn >= frequencySpawn && enemyPrefabs.Count > 0)
        {
            countTimeSpawn = 0;
            int value = Random.Range(0, enemyPrefabs.Count);
            // Integer overload: the offsets are whole numbers from -4 to 3.
            float randomPosition = Random.Range(-4, 4);
            Instantiate(enemyPrefabs[value], transform.position + new Vector3(0, randomPosition, 0), Quaternion.identity);
        }
    }
}
