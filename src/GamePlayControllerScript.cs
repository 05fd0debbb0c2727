using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// GamePlay controll Script controlling dificulty of game and all managability
/// </summary>
public class GamePlayControllerScript : MonoBehaviour
{
    public  GameObject[] PlayerSpawnPoints;//Player Spawn points
    public GameObject[] EnemySpawnPoints;//Enemy Spawn Points
    public GameObject Player;
    public GameObject ZombiePrefab;

    int state;
    int spawnPoint;

    float zombieSpawnTime;

    int difficultyTimeStateManager;
    int NumberOfZombies;
    int ZombieSpawnLocationCount;
    float SlowZombieSpawnTime;
    int SingleEnemyFirstTimecheck;

    void Awake()
    {
        // All enemy spawn points are deactivated first, and then only the one with the player's
        // spawn index is reactivated. EnemySpawnPoints therefore needs at least as many entries as
        // PlayerSpawnPoints.
        DeactivateEnemySpawnPoints();

        spawnPoint = Random.Range(0, PlayerSpawnPoints.Length);
        Player.transform.position = PlayerSpawnPoints[spawnPoint].transform.position;
        EnemySpawnPoints[spawnPoint].SetActive(true);

        zombieSpawnTime = 50;
        difficultyTimeStateManager = 1;
        NumberOfZombies = 2;
        ZombieSpawnLocationCount = 3;
        SlowZombieSpawnTime = 60;
        SingleEnemyFirstTimecheck = 1;

        StartCoroutine("SlowEnemySpawnOnPoints");
        StartCoroutine("EnemySpawnOnPoints");

        // A banner failure is swallowed so the level still starts.
        try {
            AdsManager.Instance.ShowBanner();
        }
        catch (System.Exception)
        {
           
        }

      
    }

    void DeactivateEnemySpawnPoints()// switches every enemy spawn group off
    {
        foreach (GameObject spawnGroup in EnemySpawnPoints)
        {
            spawnGroup.SetActive(false);
        }

    }

    /// <summary>
    /// Each cycle waits zombieSpawnTime (50 s) and then raises the difficulty. NumberOfZombies goes
    /// 2, 4, 6, 8, 10, 12, and ZombieSpawnLocationCount goes from 3 up to 6 over stages 3-5. Stage
    /// 6 repeats without change.
    /// </summary>
    IEnumerator EnemySpawnOnPoints()// first less enemys in dalay time.// enemy spawning corountine
    {
        yield return new WaitForSeconds(zombieSpawnTime);//Start time wait

        int spawned = 0;//number of zombies

        while (spawned < NumberOfZombies)
        {
            int location = Random.Range(0, ZombieSpawnLocationCount);//location of spawn
            SpawnZombie(location);

            spawned++;
        }

        switch (difficultyTimeStateManager)//time leveling
        {
            case 1:
                NumberOfZombies = 2;
                difficultyTimeStateManager = 2;
                break;

            case 2:
                NumberOfZombies = 4;
                difficultyTimeStateManager = 3;
                break;
            case 3:
                NumberOfZombies = 6;
                difficultyTimeStateManager = 4;
                ZombieSpawnLocationCount += 1;
                break;

            case 4:
                NumberOfZombies = 8;
                difficultyTimeStateManager = 5;
                ZombieSpawnLocationCount += 1;
                break;
            case 5:
                NumberOfZombies = 10;
                difficultyTimeStateManager = 6;
                ZombieSpawnLocationCount += 1;
                break;
            case 6:
                NumberOfZombies = 12;

                break;
            

        }

        // Restarts itself by name, so every cycle is a fresh coroutine started from the previous
        // one.
        StartCoroutine("EnemySpawnOnPoints");//recll same coroutine for loop

    }

    

    /// <summary>
    /// The first run waits 1 s. Later runs wait SlowZombieSpawnTime, which grows by 0.5 s per
    /// cycle: 60, 60.5, 61 and so on.
    /// </summary>
    IEnumerator SlowEnemySpawnOnPoints()// sleow rate initial enemy spawn
    {
        switch (SingleEnemyFirstTimecheck)//speceal case for first enemy
        {
            case 1:
                yield return new WaitForSeconds(1f);
                SingleEnemyFirstTimecheck = 2;
                break;

            case 2:

                yield return new WaitForSeconds(SlowZombieSpawnTime);// time delay

                SlowZombieSpawnTime += 0.5f;//increase rate till wave go brigade start
                break;
        }

        int randZombie = Random.Range(0, 3);// choose spwnpoint randomaly
        SpawnZombie(randZombie);

        
        StartCoroutine("SlowEnemySpawnOnPoints"); //recall same coroutine for loop


    }

    void SpawnZombie(int location)// zombie at a location of the active enemy spawn group, chasing the player
    {
        GameObject zombie = Instantiate(ZombiePrefab, EnemySpawnPoints[spawnPoint].transform.GetChild(location).position, Quaternion.identity);
        zombie.GetComponent<EnemyTarget>().target = Player;
        zombie.GetComponent<EnemyTarget>().GamePlayController = gameObject;
    }


}
