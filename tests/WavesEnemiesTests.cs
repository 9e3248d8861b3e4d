/*
 * Wave, enemy, boss, special-weapon and player-death tests, plus builders that the tutorial and
 * pause tests reuse. Player, InGame and Level create scene objects the way the scene would. Wave
 * and Enemy<T> create wave data and enemy prefabs. The tests then run simulated time and check
 * enemy counts, spawn positions, kills, the boss flag and the death event.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Waves, enemies and bosses, the special weapon, the player's death.
public class WavesEnemiesTests {
    /// <summary>
    /// Each spawn point is 20 units from the origin on a different axis, so an enemy's position
    /// shows which point spawned it.
    /// </summary>
    static readonly Vector3 A = new Vector3(0, 0, 20), B = new Vector3(20, 0, 0), C = new Vector3(-20, 0, 0);

    // The objects of the Game scene, set before their Awake as the scene would.
    public static PlayerControllerNew Player(float life, float damage = 0) {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        PlayerControllerNew controller = player.AddComponent<PlayerControllerNew>();
        // Every player gets a special weapon with 2 ammo, range 5, a 1 s reload, ready from the
        // start. Its bullet damage is the damage argument, which defaults to 0, so the weapon
        // harms nothing unless a test asks.
        Serialized.Set(controller, "playerFightingProperties", Serialized.Set(new PlayerFightingProperties(), "life", life,
            "specialWeaponProperties", Serialized.Set(new SpecialWeaponProperties(), "ammo", 2f, "range", 5f, "reloadingTime", 1f,
                "shootFromStart", true, "bulletProperties", Serialized.Set(new BulletProperties(), "damage", damage))));
        player.SetActive(true);
        return controller;
    }

    public static InGameController InGame() {
        GameObject inGame = new GameObject("InGame", typeof(CanvasGroup));
        inGame.SetActive(false);
        InGameController controller = inGame.AddComponent<InGameController>();
        controller.waveText = new GameObject("WaveText").AddComponent<Text>();
        controller.infoText = new GameObject("InfoText").AddComponent<Text>();
        inGame.SetActive(true);
        return controller;
    }

    // "LevelController" with one spawn point holder: A (wave 0), B (wave 1), C (wave 5).
    public static WavesController Level(params Wave[] waves) {
        GameObject level = new GameObject("LevelController", typeof(LevelController));
        WavesController controller = level.AddComponent<WavesController>();
        Transform holder = new GameObject("SpawnPoints").transform;
        foreach ((Vector3 at, int wave) in new[] { (A, 0), (B, 1), (C, 5) }) {
            GameObject point = new GameObject("Point", typeof(SpawnPointController));
            point.transform.position = at;
            point.GetComponent<SpawnPointController>().wavesActive = new[] { wave };
            point.transform.SetParent(holder);
        }
        controller.spawningPointHolder = new[] { holder };
        controller.waves = waves.ToList();
        controller.enemyPrefabs = new GameObject[7];
        return controller;
    }

    public static Wave Wave(int limit, EnemyType type) {
        // The wave's limit caps its active enemies, and spawns come 0.1 to 0.2 s apart, all of the
        // one given type.
        return Serialized.Set(new Wave(), "numberOfActiveEnemyPerWave", limit, "secondsBetweenEnemiesMin", .1f,
            "secondsBetweenEnemiesMax", .2f, "enemyOnWaves", new[] { Serialized.Set(new EnemyOnWave(), "enemyType", type) });
    }

    public static GameObject Enemy<T>(float speed) where T : GenericEnemy {
        GameObject prefab = Host.Prefab(typeof(T).Name, typeof(T), typeof(SphereCollider));
        // The Enemy tag is what FindGameObjectsWithTag counts in these tests.
        prefab.tag = "Enemy";
        GameObject lifeBar = new GameObject("LifeBar"), weapon = new GameObject("Weapon");
        lifeBar.transform.SetParent(prefab.transform);
        weapon.transform.SetParent(prefab.transform);
        T enemy = prefab.GetComponent<T>();
        enemy.speed = speed;
        enemy.lifeBarGO = lifeBar;
        if (enemy is Enemy4 boss) {
            // All of the boss's weapon fields point to the same child transform.
            boss.rightWeapon = boss.leftWeapon = boss.upperWeapon = weapon.transform;
        }
        if (enemy is Enemy6 sentinel) {
            sentinel.upperWeapon = weapon.transform;
        }
        return prefab;
    }

    [Fact]
    public void WaveSpawnsUpToItsLimitOnlyAtItsSpawnPoints() {
        TestWorld.Boot();
        // With a speed of 0 the enemies stay where they spawn, and the player waits 50 units away.
        Player(100).transform.position = new Vector3(0, 0, -50);
        WavesController waves = Level(Wave(2, EnemyType.Enemy1), Wave(1, EnemyType.Enemy2));
        waves.enemyPrefabs[0] = Enemy<Enemy1>(0);
        waves.enemyPrefabs[1] = Enemy<Enemy2>(0);
        waves.StartSpawningEnemies();
        Host.Run(3);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(2, enemies.Length);
        // Wave 0's limit of 2 holds through 3 s, and only point A is active in wave 0.
        Assert.All(enemies, e => Assert.Equal(A, e.transform.position));

        // The wave changes while enemies spawn, as the zone-change cutscene does it.
        waves.StopGeneratingWaves();
        waves.numberOfWave++;
        foreach (GameObject enemy in enemies) {
            enemy.GetComponent<GenericEnemy>().KillEnemy();
        }
        waves.ContinueToGenerateWaves();
        Host.Run(3);
        GameObject spawned = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        // Wave 1 spawns its one Enemy2, and only at B.
        Assert.Equal(("Enemy2", B), (spawned.name, spawned.transform.position));
    }

    [Fact]
    public void SpecialWeaponKillsTheEnemiesInRange() {
        TestWorld.Boot();
        InGameController inGame = InGame();
        Level();
        Player(100, 100);
        GameObject prefab = Enemy<Enemy1>(0);
        // At range 5, the enemy at distance 4 is inside and the one at distance 8 is outside.
        GameObject near = Object.Instantiate(prefab, new Vector3(4, 0, 0), Quaternion.identity);
        GameObject far = Object.Instantiate(prefab, new Vector3(0, 0, 8), Quaternion.identity);
        Host.Frame();
        inGame.FireSpecialWeapon();
        Assert.False(near.activeSelf);
        Assert.True(far.activeSelf);
        Assert.Equal(1, InGameController.enemyKills);
        Assert.Equal(10, LevelController.scorePerLevel);
        // A single kill counts once and adds 10 to the level score. The wave text shows 1 of 20.
        Assert.Equal("1 / 20", inGame.waveText.text);
    }

    [Fact]
    public void BossDeathEndsBossWaveAndSendsOthersToNearestSpawnPoint() => BossDeath<Enemy4>(EnemyType.Enemy4, "DEFEAT THE VANGUARD ");

    [Fact]
    public void SentinelDeathEndsBossWaveAndSendsOthersToNearestSpawnPoint() => BossDeath<Enemy6>(EnemyType.Enemy6, "DEFEAT THE SENTINEL ");

    // The boss comes out at B; each other enemy, on its way from A to the player, goes back to A.
    static void BossDeath<T>(EnemyType boss, string info) where T : GenericEnemy {
        TestWorld.Boot();
        InGameController inGame = InGame();
        // With 1000 life the player survives the Enemy1s closing in.
        Player(1000);
        WavesController waves = Level(Wave(2, EnemyType.Enemy1), Wave(3, boss));
        // Enemy1s move at speed 5 toward the player, while the boss stays where it spawns.
        waves.enemyPrefabs[0] = Enemy<Enemy1>(5);
        waves.enemyPrefabs[(int) boss] = Enemy<T>(0);
        waves.StartSpawningEnemies();
        Host.Run(1);
        // One second in wave 0 lets the two Enemy1s spawn. The switch to wave 1 then brings out
        // the boss.
        waves.numberOfWave = 1;
        Host.Run(1);
        Assert.True(LevelController.isBossWave);
        Assert.Equal(info, inGame.infoText.text);
        Assert.Equal(B, LevelController.currentBoss.transform.position);
        waves.StopGeneratingWaves();
        // The 1000-point hit kills the boss and must clear the boss-wave flag at once.
        LevelController.currentBoss.HitEnemy(1000);
        Assert.False(LevelController.isBossWave);
        // Six seconds lets both Enemy1s walk back to A, the spawn point nearest to them.
        Host.Run(6);
        Enemy1[] others = Object.FindObjectsOfType<Enemy1>();
        Assert.Equal(2, others.Length);
        Assert.All(others, e => Assert.Equal(A, e.transform.position));
    }

    [Fact]
    public void EnemyHitsKillThePlayerOnce() {
        TestWorld.Boot();
        int deaths = 0;
        // The handler is static and counts every onPlayerDeath raised during this test.
        PlayerController.onPlayerDeath += () => deaths++;
        Player(30);
        GameObject prefab = Enemy<Enemy1>(0);
        prefab.GetComponent<Enemy1>().secondsBetweenHits = .5f;
        Object.Instantiate(prefab, new Vector3(1, 0, 0), Quaternion.identity);
        Host.Run(.9f);
        Assert.Equal(0, deaths);
        Host.Run(3);
        // Hits come every 0.5 s from 1 unit away. The player survives the first 0.9 s and dies
        // exactly once by 3.9 s, even though the enemy keeps hitting.
        Assert.Equal(1, deaths);
    }
}
