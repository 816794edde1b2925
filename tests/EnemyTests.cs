/*
 * Tests for enemies and level gadgets. Each test builds one enemy or gadget by hand inside a fresh
 * Level, wiring its prefabs, child nodes and, through Host.Set, its private fields. It then wakes
 * the level and advances time with Host.Run or Host.Step. Methods that animation clips would call
 * as events are called directly at the matching moment. Checks read positions, Animator bools, the
 * boss's state name fetched by reflection, and counts of spawned objects found by name prefix.
 */
using System.Collections.Generic;
using System.Linq;
using Common.FSM;
using MoreMountains.CorgiEngine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Bosses and enemies (J16) and level gadgets (J17) in a Level, animation events called as the clips would.
public class EnemyTests : SceneTest
{
    readonly Level level;
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own Level.
    /// </summary>
    public EnemyTests() => level = new Level();

    /// <summary>
    /// Places the new node at a local offset from its parent, so gun and spawn points move with the
    /// enemy.
    /// </summary>
    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        var node = MenuScene.Node(name, parent, active);
        node.transform.localPosition = new Vector3(x, y);
        return node;
    }

    static GameObject Bullet(string name) => Level.Prefab<BulletBehavior>(name).gameObject;

    /// <summary>
    /// Counts live objects of type T whose name starts with the prefix; an empty prefix counts
    /// every one.
    /// </summary>
    static int Count<T>(string name) where T : Component => Object.FindObjectsOfType<T>().Count(b => b.name.StartsWith(name));

    /// <summary>
    /// Reads the boss's private fsm field and returns the current state's name.
    /// </summary>
    static string State(MiniBossWallE boss) => ((FSM)Level.Get(boss, "fsm")).CurrentState.Name;

    /// <summary>
    /// Builds WallE at x = 12, facing away from its initial right, at speed 5. Rockets and shells
    /// share the Objects pool. The private transforms are set by reflection: two guns on an arm one
    /// unit out (the second also one up), the rocket spawn point two units up, and the rocket node
    /// inactive.
    /// </summary>
    MiniBossWallE WallE()
    {
        var boss = MenuScene.Add<MiniBossWallE>("WallE", level.root);
        var go = boss.gameObject;
        go.transform.position = new Vector3(12, 0);
        go.AddComponent<CorgiController>();
        boss._animator = go.AddComponent<Animator>();
        boss.skeletonRenderer = go.AddComponent<SkeletonRenderer>();
        boss.GoesRightInitially = false;
        boss.Speed = 5;
        var rocket = Level.Prefab<BaseEnemyBullets>("Rocket");
        var shell = Level.Prefab<BaseEnemyBullets>("Shell");
        rocket.poolName = shell.poolName = "Objects";
        boss.rocketPrefab = rocket.gameObject;
        boss.bulletPrefab = shell.gameObject;
        var arm = Node("Arm", go);
        Host.Set(boss, "gun1Position", Node("Gun1", arm, 1).transform);
        Host.Set(boss, "gun2Position", Node("Gun2", arm, 1, 1).transform);
        Host.Set(boss, "rocketShootPosition", Node("RocketPos", go, 0, 2).transform);
        Host.Set(boss, "rocket", Node("Rocket", go, 0, 2, false).transform);
        return boss;
    }

    [Fact]
    public void J16_WallEFiresRocketsAndVolleysUnderTheFillingBossBar()
    {
        var boss = WallE();
        var bar = MenuScene.Add<BossLifePanel>("BossLife", level.root);
        bar.healthImage = MenuScene.Add<Image>("Health", bar.gameObject);
        bar.speedHealth = 0.5f;
        level.Wake();

        // The bar starts empty and fills to 1 in about a second: between 0.85 and 0.95 at 0.9 s,
        // and full by 1.1 s.
        Host.Run(0.9f);
        Assert.InRange(bar.healthImage.fillAmount, 0.85f, 0.95f);
        Host.Run(0.2f);
        Assert.Equal(1, bar.healthImage.fillAmount);
        // Lowering the health drains the fill at speedHealth per second: 1 − 0.5 × 0.2 = 0.9. It
        // then stops at exactly 0.8 rather than going past.
        bar.UpdateHealth(0.8f);
        Host.Run(0.2f);
        Assert.Equal(0.9f, bar.healthImage.fillAmount, 2);
        Host.Run(0.4f);
        Assert.Equal(0.8f, bar.healthImage.fillAmount);

        // By 2.9 s the rocket attack has placed six rockets 3 apart, from −7.5 to 7.5, between 11
        // and 15 up. Three seconds later all have fallen below 0, and 16 shells have been fired.
        Host.Run(1.3f);
        var rockets = Object.FindObjectsOfType<BaseEnemyBullets>();
        Assert.Equal(new[] { -7.5f, -4.5f, -1.5f, 1.5f, 4.5f, 7.5f }, rockets.Select(r => r.transform.position.x).OrderBy(x => x));
        Assert.All(rockets, r => Assert.InRange(r.transform.position.y, 11, 15));
        Host.Run(3);
        Assert.All(rockets, r => Assert.True(r.transform.position.y < 0));
        Assert.Equal(16, Count<BaseEnemyBullets>("Shell"));
    }

    [Fact]
    public void WallERunsItsSequenceThroughTheMoveInMoveStepAndStopsWhenDead()
    {
        var boss = WallE();
        level.Wake();
        var seen = new List<string>();
        string last = null;
        // Steps of 0.05 s, at most 400 (20 s) and only until nine entries. An entry is recorded
        // each time the state name or the facing (scale x) changes, with the rounded x at that
        // moment. For example, "Move -1 0" is the Move state at scale −1 and x = 0.
        for (int i = 0; i < 400 && seen.Count < 9; i++)
        {
            Host.Step(0.05f);
            var key = State(boss) + " " + boss.transform.localScale.x;
            if (key != last) seen.Add((last = key) + " " + Mathf.RoundToInt(boss.transform.position.x));
        }
        Assert.Equal("Move 1 12, Attack1 1 5, Attack2 1 5, Move 1 5, Move -1 0, Attack1 -1 5, Move -1 5, Idle 1 10, Move 1 10", string.Join(", ", seen));

        // Lethal damage removes every enemy bullet at once. The skeleton is tinted (255, 20, 20)
        // within 0.03 s and white again after 5 s, and the state then reads Move.
        boss.TakeDamage(boss.Health, level.hero.gameObject);
        Assert.Equal(0, Count<BaseEnemyBullets>(""));
        Host.Step(0.03f);
        Assert.Equal(new Color32(255, 20, 20, 255), boss.skeletonRenderer.skeleton.Color);
        Host.Run(5);
        Assert.Equal(Color.white, boss.skeletonRenderer.skeleton.Color);
        Assert.Equal("Move", State(boss));
    }

    [Fact]
    public void PangolinIdlesFiresTwiceThenRollsToTheWallAndTurns()
    {
        // Pangolin starts at y = 3, with a ground-layer wall at x = −8. It idles for 1 s, fires
        // two shots per firing, transforms in half a second, rolls at speed 5 and casts a 1-long
        // wall ray. Its spawn and aim points are all its own transform.
        var p = MenuScene.Add<PangolinController>("Pangolin", level.root);
        var go = p.gameObject;
        go.transform.position = new Vector3(0, 3);
        var anim = go.AddComponent<Animator>();
        var body = go.AddComponent<BoxCollider2D>();
        p.numberShoot = 2;
        p.timeIdle = 1;
        p.timeTransform = 0.5f;
        p.speedRoll = 5;
        p.raycastLength = 1;
        p.wallLayer = 1 << Level.Ground;
        p.bulletPrefab = Bullet("Ball");
        p.bulletSpawnPos1 = p.bulletSpawnPos2 = p.objectFindPlayerPos = p.rotatePos = go.transform;
        p.gun1Effect = p.gun2Effect = Node("Flash", go, 0, 0, false);
        p.objectToRotate = Node("Body", go);
        p.effectRolling = Node("Dust", go, 0, 0, false);
        Level.Box("Wall", level.root, new Vector3(-8, 0), new Vector2(1, 10)).gameObject.layer = Level.Ground;
        level.Wake();

        // After its 1 s idle it has already dropped below its start.
        Host.Run(1.1f);
        Assert.True(go.transform.position.y < 3);
        // Two firings, each calling both spawn events numberShoot times: 2 × 2 × 2 = 8 balls.
        // Firing is cleared within 0.1 s of the events.
        for (int turn = 0; turn < 2; turn++)
        {
            Assert.True(anim.GetBool("Firing"));
            for (int i = 0; i < p.numberShoot; i++)
            {
                p.SpawnBullet1();
                p.SpawnBullet2();
            }
            Host.Step(0.1f);
            Assert.False(anim.GetBool("Firing"));
            Host.Run(1);
        }
        Assert.Equal(8, Count<BulletBehavior>("Ball"));
        Assert.True(anim.GetBool("StartRoll") && anim.GetBool("Rolling"));
        p.Transform();  // the StartRoll clip's event
        // While rolling, the collider is off and the dust shows. It stops near −6.5, the wall's
        // right face at −7.5 (a 1-wide box at −8) plus the 1-long ray. There it flips to scale −1,
        // restores its collider and clears the roll.
        Host.Run(1.1f);
        Assert.False(body.enabled);
        Assert.True(p.effectRolling.activeSelf && go.transform.position.x < 0);
        Host.Run(2);
        Assert.InRange(go.transform.position.x, -6.6f, -6.4f);
        Assert.Equal(-1, go.transform.localScale.x);
        Assert.True(body.enabled);
        Assert.False(anim.GetBool("Rolling") || p.effectRolling.activeSelf);
        // Half a second after stopping it fires again.
        Host.Run(0.5f);
        Assert.True(anim.GetBool("Firing"));
        // A ball despawned into the pool and spawned again has speedDefault 7 afterwards.
        var reused = Object.FindObjectsOfType<BulletBehavior>().First();
        level.objects.Despawn(reused.transform);
        p.SpawnBullet1();
        Assert.Equal(7, reused.speedDefault);
    }

    [Fact]
    public void MoleStartsAnAttackEveryFireRateAndSpreadsItsCircleEvenly()
    {
        // Mole at x = 4, attacking every 2 s with eight bullets per circle at speed 3.
        var mole = MenuScene.Add<MoleController>("Mole", level.root);
        mole.transform.position = new Vector3(4, 0);
        var anim = mole.gameObject.AddComponent<Animator>();
        mole.fireRate = 2;
        mole.numberBulletCircle = 8;
        mole.bulletPrefab = Bullet("Seed");
        mole.bulletPrefab.GetComponent<BulletBehavior>().speedDefault = 3;
        level.Wake();

        Host.Step(0.1f);
        // Each attack sets exactly one of Attack1 or Attack2. Both are clear by 1.9 s, and the
        // next attack is set by 2.2 s, one fireRate later.
        Assert.True(anim.GetBool("Attack1") ^ anim.GetBool("Attack2"));
        mole.Attack1();
        mole.Attack2();
        Host.Run(1.8f);
        Assert.False(anim.GetBool("Attack1") || anim.GetBool("Attack2"));
        Host.Run(0.3f);
        Assert.True(anim.GetBool("Attack1") ^ anim.GetBool("Attack2"));

        // Offsets are taken from (4, 0.5), the circle's centre. Every bullet is the same distance
        // from it (to 0.01), and the angles are 360 / 8 = 45° apart. Adding 360 and taking the
        // remainder maps Atan2's −180 to 180 range onto 0 to 359.
        var ways = Object.FindObjectsOfType<BulletBehavior>().Select(b => b.transform.position - new Vector3(4, 0.5f)).ToList();
        Assert.Single(ways.Select(w => Mathf.RoundToInt(w.magnitude * 100)).Distinct());
        Assert.Equal(new[] { 0, 45, 90, 135, 180, 225, 270, 315 },
            ways.Select(w => (Mathf.RoundToInt(Mathf.Atan2(w.y, w.x) * Mathf.Rad2Deg) + 360) % 360).OrderBy(a => a));
    }

    [Fact]
    public void ShovelCarStopsForBurstsAndDropsAGuardOnlyAfterItsFirstSecond()
    {
        // Shovel car on a two-point path from 12 back to 6, firing every second, three bullets per
        // burst from three gun positions. Its guard prefab walks at speed 2.
        var car = MenuScene.Add<ShovelCar>("ShovelCar", level.root);
        var go = car.gameObject;
        go.transform.position = new Vector3(6, 0);
        var anim = go.AddComponent<Animator>();
        car.moveController = go.AddComponent<EnemyMoveOnWall>();
        car.moveController.wayPointPath.Path = new[] { new Vector3(12, 0), new Vector3(6, 0) };
        car.FireRate = 1;
        car.numberBulletEachShoot = 3;
        car.bulletPrefab = Bullet("Shell");
        car.bulletSpawnPos = go.transform;
        car.gunObj = Node("Gun", go);
        car.gunBurst = Node("Burst", go, 0, 0, false);
        car.gunPos = new[] { Vector3.zero, Vector3.up, Vector3.right };
        car.securityPrefab = Level.Prefab<AISimpleWalk>("Guard").gameObject;
        car.securityPrefab.GetComponent<AISimpleWalk>().Speed = 2;
        level.Wake();

        // After its first second it stands still for the burst, with Attack set.
        Host.Run(1.1f);
        var x = go.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, go.transform.position.x);
        Assert.True(anim.GetBool("Attack"));
        // Each start, spawn and end cycle fires once and moves the gun to the next position,
        // starting from index 1: up, right, then back to zero.
        foreach (var gun in new[] { Vector3.up, Vector3.right, Vector3.zero })
        {
            car.StartAttack();
            car.SpawnBullet();
            car.EndAttack();
            Assert.Equal(gun, car.gunObj.transform.localPosition);
        }
        Assert.Equal(3, Count<BulletBehavior>("Shell"));
        // After the burst it moves on toward higher x.
        Host.Run(0.1f);
        Assert.True(go.transform.position.x > x);

        // Turning the car off after its first second drops a guard at the car's x and 1.2 up, and
        // the guard walks toward lower x. Turned on and off again within 0.9 s, the car drops no
        // second guard.
        go.SetActive(false);
        var guard = Object.FindObjectOfType<AISimpleWalk>();
        Assert.Equal(new Vector3(go.transform.position.x, 1.2f), guard.transform.position);
        Host.Run(0.5f);
        Assert.True(guard.transform.position.x < go.transform.position.x);
        go.SetActive(true);
        Host.Run(0.9f);
        go.SetActive(false);
        Assert.Equal(1, Count<AISimpleWalk>("Guard"));
    }

    SpringUpController Spring()
    {
        // A 1 × 0.4 trigger just below the origin. Its Animator and effect stay off until the
        // spring fires.
        var spring = Level.Box("Spring", level.root, new Vector3(0, -0.5f), new Vector2(1, 0.4f), true).gameObject.AddComponent<SpringUpController>();
        spring.gameObject.AddComponent<Animator>().enabled = false;
        spring.force = 10;
        spring.numberBoostJump = 2;
        spring.effect = Node("Effect", spring.gameObject, 0, 0, false);
        spring.jumpSound = MenuScene.Clip("spring");
        return spring;
    }

    // Gates at x = 5 and x = 20; the second, turned left (scale -1), lets the hero out at x = 21.
    void Gates()
    {
        var gates = new[] { 5, 20 }.Select(x => Level.Box("Gate", level.root, new Vector3(x, 0), Vector2.one, true).gameObject.AddComponent<TeleportGate>()).ToArray();
        gates[1].transform.localScale = new Vector3(-1, 1, 1);
        gates[1].teleportPos = Node("Out", gates[1].gameObject, -1).transform;
        gates[0].outPut = gates[1];
    }

    UpgradeItem Upgrade(float x) => Level.Box("Upgrade", level.root, new Vector3(x, 0), Vector2.one, true).gameObject.AddComponent<UpgradeItem>();

    // The stand-in body has no gravity: the hero is put back down where he would land.
    void Land(float x)
    {
        level.hero.GetComponent<CorgiController>().Speed = Vector2.zero;
        level.hero.transform.position = new Vector3(x, 0);
    }

    [Fact]
    public void J17_SpringBoostsTheHeroTheGateSendsHimOnAndTheUpgradeOpensTheMenu()
    {
        var hero = level.hero;
        var spring = Spring();
        Gates();
        Upgrade(26);
        // The hero starts on the spring with two jumps left.
        hero.BehaviorState.NumberOfJumpsLeft = 2;
        level.Wake();

        Host.Run(0.1f);
        // The spring fires within 0.1 s. Jumps left drop to 0, vertical speed becomes 30, and the
        // animation, effect and spring sound all start. DisableAnimation then turns the animation
        // and effect off again.
        Assert.Equal(0, hero.BehaviorState.NumberOfJumpsLeft);
        Assert.Equal(30, hero.GetComponent<CorgiController>().Speed.y);
        Assert.True(spring.GetComponent<Animator>().enabled && spring.effect.activeSelf);
        Assert.True(Logged("SoundManager: sfx spring"));
        spring.DisableAnimation();
        Assert.False(spring.GetComponent<Animator>().enabled || spring.effect.activeSelf);

        // Walking right from x = 3, the hero meets the gate at 5 and is moved to between 21 and 22
        // with input disabled. 0.5 s later he has control again at about x = 24.
        Land(3);
        hero.SetHorizontalAllMove(1);
        Host.Run(0.25f);
        Assert.True(hero.disableInPut);
        Assert.InRange(hero.transform.position.x, 21, 22);
        Host.Run(0.5f);
        Assert.False(hero.disableInPut);
        Assert.Equal(24, hero.transform.position.x, 0);

        // Reaching the upgrade at 26 loads the main menu with the upgrade panel requested.
        hero.SetHorizontalAllMove(1);
        Host.Run(0.3f);
        Assert.True(Logged("SceneManager.LoadScene Contra_MainMenu"));
        Assert.True(Context.isShowUpgrade);
    }

    [Fact]
    public void SpringRestsHurtHeroStaysAndUsedUpgradeNeverShowsAgain()
    {
        var hero = level.hero;
        Spring();
        Gates();
        level.Wake();

        Host.Run(0.1f);
        // Standing on the spring again, the hero keeps both jumps for 0.35 s and loses them by
        // 0.55 s.
        Land(0);
        hero.BehaviorState.NumberOfJumpsLeft = 2;
        Host.Run(0.35f);
        Assert.Equal(2, hero.BehaviorState.NumberOfJumpsLeft);
        Host.Run(0.2f);
        Assert.Equal(0, hero.BehaviorState.NumberOfJumpsLeft);

        Land(3);
        // A hurt hero walking into the gate is not moved: he stays between 5 and 7.
        hero.isTakeDamage = true;
        hero.SetHorizontalAllMove(1);
        Host.Run(0.5f);
        Assert.InRange(hero.transform.position.x, 5, 7);

        // The upgrade at 6 is picked up where the hero stands. An upgrade added later at 30 turns
        // itself off on its first frame. It still does so after PlayerPrefs are cleared and only
        // weaponLevel_0_0 is set to 1.
        Upgrade(6);
        Host.Step(0.1f);
        var later = Upgrade(30);
        Host.Step(0.1f);
        Assert.False(later.gameObject.activeSelf);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("weaponLevel_0_0", 1);
        later = Upgrade(30);
        Host.Step(0.1f);
        Assert.False(later.gameObject.activeSelf);
    }
}
