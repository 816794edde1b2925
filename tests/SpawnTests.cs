/*
 * Builds a Level scene from nodes placed along x, wakes it, then moves the main camera in steps of
 * at most 0.25 per 1/60 frame to check when and how objects appear. Obj, Prefab, Spawner and
 * Controller only assemble nodes. Play must follow all setup, because it wakes the level and steps
 * one frame. A spawner that has fired is recognised by its own game object going inactive. The
 * save test replaces lv after Host.Reset, so later helpers build under the new level's root.
 */
using System;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Level streaming (J14) and coin bursts with the secret cache (J15) on Level's scene; spawners stand
// along x and the camera moves frame by frame.
public class SpawnTests : SceneTest
{
    /// <summary>
    /// Level under test; a new one is assigned after Host.Reset in the save test.
    /// </summary>
    Level lv;

    public SpawnTests() => lv = new Level();

    /// <summary>
    /// Makes a named node under the level root at (x, 0) and adds the given components in order.
    /// </summary>
    GameObject Obj(string name, float x, params Type[] types)
    {
        var g = MenuScene.Node(name, lv.root);
        g.transform.position = new Vector3(x, 0);
        foreach (var t in types) g.AddComponent(t);
        return g;
    }

    static GameObject Prefab(string name, params Type[] types)
    {
        var g = Host.Prefab(name);
        foreach (var t in types) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Spawner node at x whose objectToSpawn is the prefab; T selects the spawner subclass.
    /// </summary>
    T Spawner<T>(float x, GameObject prefab) where T : ObjectSpawner
    {
        var s = Obj("Spawner", x, typeof(T)).GetComponent<T>();
        s.objectToSpawn = prefab;
        return s;
    }

    /// <summary>
    /// Controller node at the origin that watches the given spawners. posWithCam selects the Pre,
    /// Center or Post distance rule checked below.
    /// </summary>
    void Controller<T>(CamPos pos, params ObjectSpawner[] list) where T : ObjectSpawnController2
    {
        var c = Obj("Controller", 0, typeof(T)).GetComponent<T>();
        c.posWithCam = pos;
        c.listObjects = new List<ObjectSpawner>(list);
    }

    /// <summary>
    /// One 1/60 step after waking lets start-up run before the camera moves.
    /// </summary>
    void Play() { lv.Wake(); Host.Step(1 / 60f); }

    /// <summary>
    /// Ends because MoveTowards lands exactly on the target once within 0.25: from 7.5, reaching
    /// 7.75 takes one frame.
    /// </summary>
    static void Pan(float x, float y = 0)
    {
        for (var cam = Camera.main.transform; cam.position != new Vector3(x, y); Host.Step(1 / 60f))
            cam.position = Vector3.MoveTowards(cam.position, new Vector3(x, y), 0.25f);
    }

    [Fact]
    public void J14_CameraPassingTheLevelSpawnsConfiguredObjectsAndStreamsDecoration()
    {
        // The spawners stand at 10, 20 and 30, and each carries settings that the spawned copy
        // must receive.
        var walker = Spawner<ObjectSpawner>(10, Prefab("Walker", typeof(AISimpleWalk), typeof(ItemShip)));
        var shooter = Spawner<ObjectEnemySpawner>(20, Prefab("Shooter", typeof(EnemyBaseShooting), typeof(DroidController)));
        // The upward offset puts the spawned walker and shooter at y 1.
        walker.offSet = shooter.offSet = Vector3.up;
        walker.direction = MoveDirection.Right;
        walker.speedMove = 3;
        walker.indexWeapon = 2;
        shooter.fireRate = 1.5f;
        shooter.isFlip = true;
        var gun = Spawner<ObjectEnemySpawner>(30, Prefab("Gun", typeof(WallGunController), typeof(TankController)));
        gun.fireRate = 2;
        gun.canFireCircle = false;
        // The shovel spawner spawns the car itself. Its disabled Path component only supplies the
        // two waypoints the car should copy.
        var car = Prefab("Shovel", typeof(EnemyMoveOnWall)).GetComponent<EnemyMoveOnWall>();
        var shovel = Spawner<ShovelSpawner>(40, car.gameObject);
        var path = shovel.enemyMoveOnWall = MenuScene.Add<EnemyMoveOnWall>("Path", shovel.gameObject);
        path.enabled = false;
        path.wayPointPath.Path = new[] { new Vector3(40, 0), new Vector3(40, 3) };
        // One Post controller drives all four spawners.
        Controller<ObjectSpawnController2>(CamPos.Post, shovel, gun, shooter, walker);
        // A dead car despawned earlier is the one reused.
        var dead = lv.objects.Spawn(car.transform).GetComponent<EnemyMoveOnWall>();
        // The car is marked dead before despawning, so reuse has to clear IsDie.
        dead.IsDie = true;
        lv.objects.Despawn(dead.transform);

        // The editor step: the layout's DecorateItems saved into the config the level streams.
        var builder = new GameObject("Layout").AddComponent<LevelDecorateBuilder>();
        builder.config = ScriptableObject.CreateInstance<LevelDecorateConfig>();
        var tree = Prefab("Tree");
        // Trees at x 5 and 45, both at y 2.
        foreach (var x in new[] { 5f, 45f })
        {
            var item = MenuScene.Add<DecorateItem>("Item", builder.gameObject);
            item.transform.position = new Vector3(x, 2);
            item.itemObj = tree;
        }
        // SaveData writes the items into builder.config, which the decoration controller then
        // streams.
        builder.SaveData();
        var deco = Obj("Decoration", 0, typeof(DecorateSpawnController)).transform;
        deco.GetComponent<DecorateSpawnController>().config = builder.config;

        Play();
        // At the start only the tree at 5 is placed.
        Assert.Equal(1, deco.childCount);
        Pan(50);
        var w = Object.FindObjectOfType<AISimpleWalk>();
        Assert.Single(Object.FindObjectsOfType<AISimpleWalk>());
        // Being past 10 shows the walker has been moving since it spawned; speedMove arrived as
        // Speed.
        Assert.True(w.Speed == 3 && w.transform.position.x > 10 && w.transform.position.y == 1);
        Assert.Equal(2, w.GetComponent<ItemShip>().indexWeapon);
        var s = Object.FindObjectOfType<EnemyBaseShooting>();
        // isFlip shows as a localScale.x of -1. The shooter stays at spawner plus offset and
        // records that as originPos.
        Assert.True(s.fireRate == 1.5f && s.transform.localScale.x == -1);
        Assert.Equal(new Vector3(20, 1), s.transform.position);
        Assert.Equal(s.transform.position, s.GetComponent<DroidController>().originPos);
        var g = Object.FindObjectOfType<WallGunController>();
        Assert.True(g.fireRate == 2 && !g.canFireCircle);
        Assert.Equal(new Vector3(30, 0), g.GetComponent<TankController>().originPos);
        // The pooled dead car came back alive and carrying the spawner's path.
        Assert.True(dead.gameObject.activeSelf && !dead.IsDie);
        Assert.Equal(path.wayPointPath.Path, dead.wayPointPath.Path);
        Assert.All(new ObjectSpawner[] { walker, shooter, gun, shovel }, o => Assert.False(o.gameObject.activeSelf));
        // Decoration 1.5 half-widths behind goes back to the pool; what is near reuses it.
        Assert.Equal(1, deco.childCount);
        Assert.Equal(new Vector3(45, 2), deco.GetChild(0).position);
        Assert.True(deco.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void SpawnDistanceRulesPrePostCenterAndVertical()
    {
        var box = Prefab("Box");
        var post = Spawner<ObjectSpawner>(20, box);
        var center = Spawner<ObjectSpawner>(20, box);
        var pre = Spawner<ObjectSpawner>(20, box);
        // The spawner at -14 lies behind the start view.
        var behind = Spawner<ObjectSpawner>(-14, box);
        var high = Spawner<ObjectSpawner>(20, box);
        // Raised to y 12, this spawner uses the Direction controller, which also checks vertical
        // distance.
        high.transform.position = new Vector3(20, 12);
        Controller<ObjectSpawnController2>(CamPos.Post, post);
        Controller<ObjectSpawnController2>(CamPos.Center, center);
        Controller<ObjectSpawnController2>(CamPos.Pre, pre);
        Controller<ObjectSpawnController2>(CamPos.Post, behind);
        Controller<ObjectSpawnControllerDirection>(CamPos.Post, high);
        // A spawner that fired deactivates itself, so spawned means inactive.
        Func<ObjectSpawner, bool> spawned = o => !o.gameObject.activeSelf;
        Play();
        Pan(7.5f);
        Assert.False(spawned(post));
        Pan(7.75f); // 1.4 half-widths (12.44) ahead
        Assert.True(spawned(post));
        // Center fires once the camera crosses 20.
        Pan(19.75f);
        Assert.False(spawned(center));
        Pan(20.25f);
        Assert.True(spawned(center));
        Assert.False(spawned(high)); // 12 above, the view is 10 high
        // Raising the camera to 2.25 brings the high spawner within range.
        Pan(20.25f, 2.25f);
        Assert.True(spawned(high));
        // Pre stays unfired until the camera has gone well past it.
        Pan(32.25f, 2.25f);
        Assert.False(spawned(pre));
        Pan(33, 2.25f); // 12.44 to 13.33 behind
        Assert.True(spawned(pre));
        Assert.False(spawned(behind)); // always beyond 1.5 half-widths
    }

    [Fact]
    public void ObjectSpawnerControllerKeepsOnePathPerUnspawnedEntryWithPoints()
    {
        var box = Prefab("Box", typeof(ItemShip));
        // a and c are the outlines of the first and third entries; the second has no points.
        Vector2[] a = { Vector2.zero, Vector2.one, Vector2.up }, c = { Vector2.one, Vector2.up, Vector2.right };
        var config = ScriptableObject.CreateInstance<LevelObjectsConfig>();
        config.data = new[]
        {
            new ObjectSpawnData { camPos = CamPos.Post, pos = new Vector3(15, 0), colliderPoint = a, objectToSpawn = box, offSet = Vector3.up },
            new ObjectSpawnData { camPos = CamPos.Post, pos = new Vector3(20, 0), colliderPoint = new Vector2[0], objectToSpawn = box },
            new ObjectSpawnData { camPos = CamPos.Post, pos = new Vector3(30, 0), colliderPoint = c, objectToSpawn = box },
        };
        var controller = Obj("Spawns", 0, typeof(ObjectSpawnerController)).GetComponent<ObjectSpawnerController>();
        controller.config = config;
        var paths = controller.polygonCollider = controller.gameObject.AddComponent<PolygonCollider2D>();
        Play();
        // One path for each entry with points, in data order; the empty entry gets none.
        Assert.Equal(2, paths.pathCount);
        Assert.Equal(a, paths.GetPath(0));
        Assert.Equal(c, paths.GetPath(1));
        // Panning to 3 spawns the entry at 15 and drops its path, so c moves to index 0.
        Pan(3);
        Assert.Equal(1, paths.pathCount);
        Assert.Equal(c, paths.GetPath(0));
        // The spawned position is pos plus offSet, with z 0.1.
        Assert.Equal(new Vector3(15, 1, 0.1f), Object.FindObjectOfType<ItemShip>().transform.position);
        // By 18 all three entries have spawned, including the one without points, and no paths
        // remain.
        Pan(18);
        Assert.Equal(0, paths.pathCount);
        Assert.Equal(3, Object.FindObjectsOfType<ItemShip>().Length);
    }

    // The secret cache as the scene holds it: a trigger box, the hidden script and a disabled burst.
    GameObject Cache()
    {
        // The coin's collider and controller start disabled; the burst is expected to enable the
        // collider.
        var coin = Prefab("Coin", typeof(Coin), typeof(BoxCollider2D), typeof(ItemCorgiController));
        coin.GetComponent<BoxCollider2D>().enabled = false;
        coin.GetComponent<ItemCorgiController>().enabled = false;
        // The rising text moves up at speed 2 and times out after 1.
        var text = Prefab("Secret", typeof(TextMesh), typeof(MeshRenderer), typeof(TextOutline), typeof(TextSecretItem));
        var rise = text.GetComponent<TextSecretItem>();
        rise.speedMoveUp = 2;
        rise.timeOut = 1;
        // Cache at x 3, in the hero's path.
        var cache = Level.Box("Cache", lv.root, new Vector3(3, 0), Vector2.one, true).gameObject;
        cache.AddComponent<HiddenBigCoinSpawn>().textScretItem = text;
        var burst = cache.AddComponent<BigCoinSpawn>();
        // The burst starts disabled, and no coin exists until the hero reaches the cache.
        burst.enabled = false;
        burst.coinPrefab = new[] { coin };
        burst.minCoin = 4; // 4 to 5-1 coins
        burst.maxCoin = 5;
        return cache;
    }

    [Fact]
    public void J15_HeroFindsTheSecretCacheAndCoinsBurstUpward()
    {
        var cache = Cache();
        Play();
        lv.hero.SetHorizontalAllMove(1);
        // Walks right until the cache's collider switches off, for at most 60 frames.
        for (int i = 0; i < 60 && cache.GetComponent<BoxCollider2D>().enabled; i++) Host.Step(1 / 60f);
        var text = Object.FindObjectOfType<TextSecretItem>().transform;
        // The text appears at the cache, and the bonus flag is saved before any coin exists.
        Assert.Equal(new Vector3(3, 0), text.position);
        Assert.Equal("true", PlayerPrefs.GetString("isBonusCoin", ""));
        Assert.Empty(Object.FindObjectsOfType<Coin>());
        // Within 0.05 the cache hides and four coins appear.
        Host.Run(0.05f);
        Assert.False(cache.activeSelf);
        var coins = Object.FindObjectsOfType<Coin>();
        Assert.Equal(4, coins.Length);
        Host.Run(0.2f);
        // After 0.2, every coin has its collider on and has risen above 0.5.
        Assert.All(coins, c => Assert.True(c.GetComponent<BoxCollider2D>().enabled && c.transform.position.y > 0.5f));
        var alpha = text.GetComponent<TextMesh>().color.a;
        // The text is rising and fading, and its outline alpha follows the text alpha.
        Assert.True(text.position.y > 0.4f && alpha > 0.6f && alpha < 0.8f);
        Assert.Equal(alpha, text.GetComponent<TextOutline>().outlineColor.a);
        // After its 1-second timeout the text is gone.
        Host.Run(1);
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void SecretCachePaysOnlyTheHeroOncePerSave()
    {
        var cache = Cache();
        // A crate at the same spot overlaps the cache but must not set it off.
        Level.Box("Crate", lv.root, new Vector3(3, 0), Vector2.one);
        Play();
        Host.Run(0.2f);
        Assert.True(cache.GetComponent<BoxCollider2D>().enabled); // not the hero
        lv.hero.SetHorizontalAllMove(1);
        Host.Run(1);
        Assert.Equal(4, Object.FindObjectsOfType<Coin>().Length);
        Assert.Empty(Host.Exceptions);

        Host.Reset(); // a later load of the same save
        lv = new Level();
        cache = Cache();
        Play();
        // With the bonus flag already saved, the cache is off from the start: no coins and no
        // text.
        Assert.False(cache.activeSelf);
        lv.hero.SetHorizontalAllMove(1);
        Host.Run(1);
        Assert.Empty(Object.FindObjectsOfType<Coin>());
        Assert.Null(Object.FindObjectOfType<TextSecretItem>());
    }
}
