using Common.FSM;
using MoreMountains.CorgiEngine;
using PathologicalGames;
using UnityEngine;
using Xunit;

// Pets (J13) following the hero of a Level, animation events called as the clips would.
public class PetTests : SceneTest
{
    readonly Level level;
    public PetTests() => level = new Level();
    Vector3 Anchor => level.hero.PetTransform.position;

    static string State(BasePet pet) => ((FSM)Level.Get(pet, "fsm")).CurrentState.Name;

    T Pet<T>(float rangeAttack = 1) where T : BasePet
    {
        var pet = MenuScene.Add<T>(typeof(T).Name, level.root);
        pet.rangeAttack = rangeAttack;
        if (typeof(T) != typeof(BasePet)) Host.Set(pet, "petAnimator", pet.gameObject.AddComponent<Animator>());
        return pet;
    }

    ItemHealth Enemy(float x, float y = 0.5f)
    {
        var enemy = Level.Box("Enemy", level.root, new Vector3(x, y), Vector2.one).gameObject.AddComponent<ItemHealth>();
        enemy.tag = "Enemies";
        enemy.Health = 100;
        return enemy;
    }

    [Fact]
    public void J13_DashPetFollowsTheHeroThenDashesThroughTheNearestEnemy()
    {
        var pet = Pet<Pet2>(6);
        var hit = pet.gameObject.AddComponent<BoxCollider2D>();
        hit.isTrigger = true;
        hit.enabled = false;
        Host.Set(pet, "colliderAttack", hit);
        level.Wake();
        Host.Run(1);
        Assert.Equal("MoveState", State(pet));
        Assert.True(Vector3.Distance(pet.transform.position, Anchor) <= 0.1f);

        var far = Enemy(-6);
        var near = Enemy(2);
        Host.Run(3.2f);
        Assert.Equal("AttackState", State(pet));
        Host.Run(4);
        Assert.Equal("MoveState", State(pet));
        Assert.Equal(80, near.Health); // the opening dash and three back and forth
        Assert.Equal(100, far.Health);
        Assert.False(hit.enabled);
    }

    [Fact]
    public void PetIdlesWhenStillAndMovesOrAttacksFromIdle()
    {
        var pet = Pet<BasePet>();
        GameManager.Instance.Player = null; // the hero appears after the pet
        level.Wake();
        Host.Run(0.3f);
        GameManager.Instance.Player = level.hero;
        Host.Run(0.3f); // the pet's search puts it on the anchor
        foreach (var (distance, speed) in new[] { (5f, 8.5f), (2f, 5.5f), (0.25f, 1f) })
        {
            pet.transform.position = Anchor + Vector3.left * distance;
            Host.Step(0.1f);
            Assert.Equal("MoveState", State(pet));
            Assert.Equal(distance - speed * 0.1f, Vector3.Distance(pet.transform.position, Anchor), 3);
        }
        Host.Run(1.5f);
        Assert.Equal("MoveState", State(pet));
        Host.Run(1);
        Assert.Equal("IdleState", State(pet));
        var start = pet.transform.position;
        Host.Run(2);
        Assert.NotEqual(start, pet.transform.position);
        Assert.True(Vector3.Distance(pet.transform.position, Anchor) <= pet.rangeIdle);

        level.hero.SetHorizontalAllMove(1);
        Host.Run(0.05f);
        Assert.Equal("MoveState", State(pet));
        level.hero.SetHorizontalAllMove(0);
        Host.Run(3);
        Assert.Equal("IdleState", State(pet));
        pet.canAttack = true;
        Host.Step(0.02f);
        Assert.Equal("AttackState", State(pet));
        Host.Step(0.02f);
        Assert.Equal("MoveState", State(pet));
    }

    [Fact]
    public void CoinMagnetPaysTheCoinsInRangeAsGoldThenCoolsDown()
    {
        var pet = Pet<CoinPet>();
        pet.canAttack = true;
        var magnet = Level.Box("Magnet", pet.gameObject, Vector3.zero, Vector2.one, true);
        magnet.gameObject.SetActive(false);
        Host.Set(pet, "magnet", magnet);
        Host.Set(pet, "glowMagnet", MenuScene.Add<SpriteRenderer>("Glow", pet.gameObject));
        Host.Set(pet, "magnetTarget", MenuScene.Node("MagnetTarget", pet.gameObject));
        Coin Coin(float x, int value)
        {
            var coin = MenuScene.Add<Coin>("Coin", level.root);
            coin.transform.position = new Vector3(x, 1);
            coin.CoinValue = value;
            return coin;
        }
        var near = Coin(2, 5);
        var far = Coin(20, 7);
        level.Wake();

        Host.Run(5.5f);
        Assert.False(magnet.gameObject.activeSelf);
        Host.Run(1.5f);
        Assert.Equal("AttackState", State(pet));
        Assert.True(magnet.gameObject.activeSelf);
        Assert.Equal(new Vector2(5, 5), magnet.size);
        Assert.Equal(5, LWDataManager.GetGolds());
        Assert.False(near.gameObject.activeSelf);
        Assert.True(far.gameObject.activeSelf && !far.isFollowPlayer);

        Host.Run(4.5f);
        Assert.True(magnet.gameObject.activeSelf);
        Host.Run(1);
        Assert.False(magnet.gameObject.activeSelf);
        Assert.NotEqual("AttackState", State(pet));
        var late = Coin(0, 3);
        Host.Run(5);
        Assert.False(late.isFollowPlayer);
        Host.Run(1);
        Assert.Equal(8, LWDataManager.GetGolds());
    }

    [Fact]
    public void MissileTurnsToTheNearestEnemyInRangeAndReturnsToItsPool()
    {
        var pet = Pet<Pet3>(8);
        var pool = MenuScene.Add<SpawnPool>("Pet3Pool", pet.gameObject);
        var missile = Level.Prefab<Missile>("Missile");
        var box = missile.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        Host.Set(missile, "bulletCollider", box);
        missile.Explosion = Host.Prefab("Explosion");
        Host.Set(pet, "poolManager", pool);
        Host.Set(pet, "missilePrefab", missile.transform);
        var farther = Enemy(4, 3);
        var nearest = Enemy(3, 4);
        Enemy(2, 2).tag = "Untagged";
        level.Wake();

        Host.Run(4.1f);
        Assert.Equal("AttackState", State(pet));
        pet.attack();
        var shot = Object.FindObjectOfType<Missile>();
        Host.Step(1 / 60f);
        Assert.Equal(nearest.transform, Level.Get(shot, "Target"));
        Host.Run(3);
        Assert.Equal(99, nearest.Health);
        Assert.Equal(100, farther.Health);
        Assert.False(shot.gameObject.activeSelf);
        Assert.Equal(new Vector2(15, 5), shot.GetComponent<BoxCollider2D>().size);

        pet.attack();
        Host.Step(1 / 60f);
        nearest.gameObject.SetActive(false); // pooled, not destroyed
        Host.Step(1 / 60f);
        Assert.Equal(farther.transform, Level.Get(shot, "Target"));
    }

    [Fact]
    public void EggFallsOpensAndGivesAWeaponOtherThanTheHeldOne()
    {
        var pet = Pet<Pet4>();
        LayerMask ground = 1 << Level.Ground;
        Host.Set(pet, "targetMask", ground);
        Host.Set(pet, "Cooldown", 1f);
        var egg = MenuScene.Add<Pet4Egg>("Egg", pet.gameObject, false);
        GameObject Reward(int weapon)
        {
            var item = Level.Prefab<ItemBullet>("Weapon" + weapon);
            item.indexWeapon = weapon;
            item.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            item.gameObject.AddComponent<ItemCorgiController>().groundMask = ground;
            return item.gameObject;
        }
        Host.Set(egg, "topEgg", MenuScene.Add<SpriteRenderer>("Top", egg.gameObject).transform);
        Host.Set(egg, "downEgg", MenuScene.Add<SpriteRenderer>("Down", egg.gameObject).transform);
        Host.Set(egg, "targetMask", ground);
        Host.Set(egg, "awardPrefab", new[] { Reward(0), Reward(1) });
        Host.Set(pet, "petEgg", egg);
        level.Wake();

        Host.Run(1.1f);
        Assert.Equal("AttackState", State(pet));
        pet.throw_bullet();
        Assert.True(egg.gameObject.activeSelf);
        ItemBullet first = null;
        for (int i = 0; i < 200 && (first = Object.FindObjectOfType<ItemBullet>()) == null; i++) Host.Step(1 / 60f);
        Assert.True(first.transform.position.y < 0);
        var y = first.transform.position.y;
        Host.Step(1 / 60f);
        Assert.True(first.transform.position.y > y);
        Assert.Equal(1, first.indexWeapon);
        Host.Run(2);
        Assert.False(egg.gameObject.activeSelf);
        Assert.NotEqual("AttackState", State(pet));

        level.hero.GetComponent<PlayerBulletStorage>().ChangeWeapon(1);
        pet.throw_bullet();
        Host.Run(3);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(0, Object.FindObjectOfType<ItemBullet>().indexWeapon);
    }
}
