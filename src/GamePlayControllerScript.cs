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

    int dificultyTimeStateManager;
    int NumberOfZombies;
    int ZombiespawnIntManager;
    float SlowZombieSpawnTime;
    int SingleEnemyFirstTimecheck;

    void Awake()
    {
        // All enemy spawn points are deactivated first, and then only the one with the player's
        // spawn index is reactivated. EnemySpawnPoints therefore needs at least as many entries as
        // PlayerSpawnPoints.
        spawnenemy();

        spawnPoint = Random.Range(0, PlayerSpawnPoints.Length);
        Player.transform.position = PlayerSpawnPoints[spawnPoint].transform.position;
        EnemySpawnPoints[spawnPoint].SetActive(true);

        zombieSpawnTime = 50;
        dificultyTimeStateManager = 1;
        NumberOfZombies = 2;
        ZombiespawnIntManager = 3;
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

    void spawnenemy()// Enemy spawning function
    {
        foreach (GameObject spawnpoints in EnemySpawnPoints)
        {
            spawnpoints.SetActive(false);
        }

    }

    /// <summary>
    /// Each cycle waits zombieSpawnTime (50 s) and then raises the difficulty. NumberOfZombies goes
    /// 2, 4, 6, 8, 10, 12, and ZombiespawnIntManager goes from 3 up to 6 over stages 3-5. Stage 6
    /// repeats without change.
    /// </summary>
    IEnumerator EnemySpawnOnPoints()// first less enemys in dalay time.// enemy spawning corountine
    {
        yield return new WaitForSeconds(zombieSpawnTime);//Start time wait

        int numb = 0;//number of zombies

        while (numb < NumberOfZombies)
        {
            int j = Random.Range(0, ZombiespawnIntManager);//location of spawn
            SpawnZombie(j);

            numb++;
        }

        switch (dificultyTimeStateManager)//time leveling
        {
            case 1:
                NumberOfZombies = 2;
                dificultyTimeStateManager = 2;
                break;

            case 2:
                NumberOfZombies = 4;
                dificultyTimeStateManager = 3;
                break;
            case 3:
                NumberOfZombies = 6;
                dificultyTimeStateManager = 4;
                ZombiespawnIntManager += 1;
                break;

            case 4:
                NumberOfZombies = 8;
                dificultyTimeStateManager = 5;
                ZombiespawnIntManager += 1;
                break;
            case 5:
                NumberOfZombies = 10;
                dificultyTimeStateManager = 6;
                ZombiespawnIntManager += 1;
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
