/*
 * Tests zombie behaviour in a running game: spawn timing and placement, chasing and attacking,
 * diversion points, and death by hits or grenade. Each test calls Game.Reset, starts play with
 * Game.Playing and script commands, then advances time with Game.Run and checks scene objects,
 * animator values, player health and HUD text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class ZombieTests
{
    /// <summary>
    /// Unity names instantiated prefab copies with a "(Clone)" suffix, so this counts every active
    /// spawned zombie.
    /// </summary>
    static GameObject[] Zombies() { return Engine.ActiveObjects().Where(o => o.name == "Zombie(Clone)").ToArray(); }

    static float Health() { return Game.Obj("Player").GetComponent<vp_FPPlayerDamageHandler>().CurrentHealth; }

    [Fact]
    public void AZombieComesAfterASecondThenSlowSpawnsAndWavesEveryFiftySeconds()
    {
        Game.Reset();
        Game.Playing("wait 1");
        GameObject zombie = Assert.Single(Zombies());
        EnemyTarget enemy = zombie.GetComponent<EnemyTarget>();
        Assert.Same(Game.Obj("Player"), enemy.target);
        Assert.Same(Game.Obj("GamePlayController"), enemy.GamePlayController);
        // The spawn group may be either EnemySpawn0 or EnemySpawn1, and the zombie must stand
        // within 0.2 units of one of its children.
        Transform group = (Game.Obj("EnemySpawn0") ?? Game.Obj("EnemySpawn1")).transform;
        Assert.Contains(Enumerable.Range(0, group.childCount), k => Vector3.Distance(group.GetChild(k).position, zombie.transform.position) < 0.2f);

        // Waits add up. After the first second, the counts are taken at 49.8, 50.2, 61.2, 100.2
        // and 150.2 seconds, bracketing the fifty-second marks.
        int[] counts = new[] { "wait 48.8", "wait 0.4", "wait 11", "wait 39", "wait 50" }.Select(wait =>
        {
            Game.Run(wait);
            return Zombies().Length;
        }).ToArray();
        Assert.Equal(new[] { 1, 3, 4, 6, 11 }, counts);
    }

    [Theory]
    [InlineData(1, 7, 10f)]
    [InlineData(6, 0, 9f)]
    public void ZombiesChaseAndAttackByKindAndSprintWhenFarAway(int seed, int attackAnimation, float healthAfterAttack)
    {
        Game.Reset();
        // The seed decides the zombie kind. Seed 1 expects attack animation 7 and 10 health, and
        // seed 6 expects 0 and 9.
        Random.InitState(seed);
        Game.Playing("wait 1");
        GameObject zombie = Zombies()[0];
        NavMeshAgent agent = zombie.GetComponent<NavMeshAgent>();
        Animator animator = zombie.GetComponent<Animator>();
        GameObject player = Game.Obj("Player");
        float start = Vector3.Distance(zombie.transform.position, player.transform.position);

        Game.Run("wait 1");
        Assert.Equal(4, animator.GetInteger("animCheck"));
        Assert.True(agent.speed > 0f);
        Assert.True(Vector3.Distance(zombie.transform.position, player.transform.position) < start - 1f);

        Game.Run("wait 10");
        Assert.Equal(attackAnimation, animator.GetInteger("animCheck"));
        Assert.Equal(0f, agent.speed);
        Assert.Equal(healthAfterAttack, Health());

        // Moving the player 150 units away must switch the zombie back to chasing at speed 20.
        player.transform.position = player.transform.position + new Vector3(150f, 0f, 0f);
        Game.Run("wait 0.1");
        Assert.Equal(4, animator.GetInteger("animCheck"));
        Assert.Equal(20f, agent.speed);
    }

    [Fact]
    public void AZombieWithCheckSetGoesToADiversionPointFirst()
    {
        Game.Reset();
        Game.Playing();
        // This changes the prefab, so the zombie spawned next starts with check set.
        Game.Obj("GamePlayController").GetComponent<GamePlayControllerScript>().ZombiePrefab.GetComponent<EnemyTarget>().check = true;
        Game.Run("wait 1");
        EnemyTarget enemy = Zombies()[0].GetComponent<EnemyTarget>();
        Game.Run("wait 10");
        Assert.True(enemy.check);
        Assert.True(Vector3.Distance(enemy.transform.position, Game.Obj("Player").transform.position) > 20f);
        Game.Run("wait 10");
        Assert.False(enemy.check);

        Game.Run("wait 10");
        // Check set on a live zombie must also clear within twenty seconds.
        enemy.check = true;
        Game.Run("wait 20");
        Assert.False(enemy.check);
    }

    [Fact]
    public void ZombieDiesAfterItsHitsOrAGrenadeAndCountsOnTheHud()
    {
        Game.Reset();
        // Two hits must not kill, and the fourth hit must.
        Game.Playing("wait 1", "hit Zombie(Clone)", "hit Zombie(Clone)");
        Assert.Equal("0", Game.Text("Kills"));
        string output = Game.Run("hit Zombie(Clone)", "hit Zombie(Clone)");
        Assert.Contains("sound: zombie death", output);
        Assert.Equal("1", Game.Text("Kills"));
        Assert.Equal("1", Game.Text("Score"));
        Assert.Equal(3, Game.Obj("Zombie(Clone)").GetComponent<Animator>().GetInteger("animCheck"));
        Game.Run("wait 0.1");
        Assert.Null(Game.Obj("Zombie(Clone)").GetComponentInChildren<vp_SurfaceIdentifier>());

        // The body stays through 2.9 seconds after death and is gone by 3.1.
        Game.Run("wait 2.8");
        Assert.Single(Zombies());
        Game.Run("wait 0.2");
        Assert.Empty(Zombies());

        // Elapsed time reaches 1 + 3.1 + 46.5 = 50.6 seconds, past the fifty-second spawn, so a
        // new zombie is there for the grenade.
        Game.Run("wait 46.5", "nade Zombie(Clone)");
        Assert.Equal("2", Game.Text("Kills"));
        Assert.Equal("2", Game.Text("Score"));
    }
}
