/*
 * Tests for the player's weapons, projectiles, pickups, enemy damage and gore, barrels and clouds
 * on the survival map. Weapon puts a weapon script under the player's WeaponSwitch, and Slots
 * fills the switch's eight weapon and icon slots with the sword first, so switching shows up as an
 * index. Projectile builds tagged prefabs, and Shots finds their live copies. Barrel and Pickup
 * build the other scene pieces. Tests send animation-event and physics message names directly and
 * trace each HP or resource change against the fields they set.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Map1;
using Object = UnityEngine.Object;

public class CombatTests : GameTest
{
    static WeaponSwitch Switch() => map.Player.GetComponentInChildren<WeaponSwitch>();
    static Inventory Inv() => map.GameManager.GetComponent<Inventory>();

    /// <summary>A weapon under the player's camera, in the switch's slot, with the scene's fields.</summary>
    static T Weapon<T>(int slot, object fields) where T : MonoBehaviour, new()
    {
        // The weapon is a child of the switch and gets its own Animator and AudioSource. It is
        // slotted before the Tick so the switch sees it there when it runs.
        GameObject go = Make(typeof(T).Name, Switch().gameObject);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        T weapon = Set(go.AddComponent<T>(), fields);
        Slots(slot, go);
        Tick();
        return weapon;
    }

    /// <summary>
    /// Slot 0 is always the map's sword and `slot` holds `weapon`; every other slot gets an
    /// inactive placeholder, and each slot gets one HUD icon. With the default slot 0, the sword is
    /// the only real weapon.
    /// </summary>
    static void Slots(int slot = 0, GameObject weapon = null)
    {
        WeaponSwitch ws = Switch();
        ws.Weapons = Enumerable.Range(0, 8).Select(i => i == 0 ? map.Sword : i == slot ? weapon : Inactive("Weapon" + i)).ToArray();
        ws.WeaponIcons = Enumerable.Range(0, 8).Select(i => Make("Icon" + i, map.HUD)).ToArray();
    }

    static GameObject Projectile(params Type[] components)
    {
        // Every projectile carries a rigidbody, collider, audio source and particle system plus
        // the given extras, and is tagged for Shots.
        GameObject go = Prefab("Projectile", new[] { typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(ParticleSystem) }.Concat(components).ToArray());
        go.tag = "Projectile";
        return go;
    }

    /// <summary>
    /// Re-queried on every use, so the count follows shots as they spawn and are destroyed.
    /// </summary>
    static GameObject[] Shots => GameObject.FindGameObjectsWithTag("Projectile");

    /// <summary>
    /// Barrel with explosion range 3 and damage 40. Its single renderer shows whether the barrel
    /// was hidden.
    /// </summary>
    static ExplosiveBarrel Barrel(BarrelType type, float z)
    {
        GameObject go = Make("Barrel", tag: "Barrel", z: z);
        go.AddComponent<AudioSource>();
        go.AddComponent<Collider>();
        go.AddComponent<Animator>();
        return Set(go.AddComponent<ExplosiveBarrel>(), new
        {
            Barrel = type, vfx = go.AddComponent<ParticleSystem>(), Renderers = new[] { go.AddComponent<Renderer>() },
            explosionrange = 3, explosiondamage = 40
        });
    }

    [Fact]
    public void TheSwordSwingsOnFire1AndHurtsTheEnemiesInReach()
    {
        Map1 m = Survival();
        // The near orc at z 2 is within the sword's reach; the far one at z 8 is not.
        EnemyHP near = Orc(2).GetComponent<EnemyHP>(), far = Orc(8).GetComponent<EnemyHP>();
        Animator anim = m.Sword.GetComponent<Animator>();
        // Holding Fire1 sets isAttacking. DealDamage is the swing's hit event, and releasing
        // clears the flag.
        Input.Press("Fire1");
        Tick();
        Assert.True(anim.GetBool("isAttacking"));
        m.Sword.SendMessage("DealDamage");
        Input.Release("Fire1");
        Tick();
        Assert.False(anim.GetBool("isAttacking"));
        // The near orc loses 35 (100 to 65), the far one nothing, and the player's camera shakes.
        Assert.Equal((65, 100), (near.HP, far.HP));
        Assert.NotEqual(0f, m.Player.GetComponentInChildren<Camera>().transform.localPosition.magnitude);
    }

    /// <summary>
    /// Each case gives the weapon type, the Inventory power field it spends and its switch slot.
    /// </summary>
    [Theory]
    [InlineData(typeof(FireSwordScript), "FirePower", 7)]
    [InlineData(typeof(IceSwordScript), "IcePower", 6)]
    [InlineData(typeof(ElectroSpearScript), "ThunderPower", 5)]
    [InlineData(typeof(PoisonAlberdScript), "PoisonPower", 4)]
    public void ElementalWeaponsSpendPowerThrowTheirProjectileAndGoBackToTheSword(Type type, string power, int slot)
    {
        Survival();
        GameObject projectile = Projectile();
        // Weapon<T> is generic and the type is only known at run time, so reflection builds the
        // call. The primary attack costs 1 and the secondary 2.
        var weapon = (MonoBehaviour)typeof(CombatTests).GetMethod(nameof(Weapon), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .MakeGenericMethod(type).Invoke(null, new object[] { slot, new { AttackRange = 3f, Weapon_Damage = 20, BombProjectile = projectile, Bomb_Force = 100f,
                Primary_Attack_EnergySpending = 1, Secondary_Attack_EnergySpending = 2 } });
        Set(weapon, new { DamagePoint = Make("DamagePoint", weapon.gameObject, z: 1), ShootPoint = Make("ShootPoint", weapon.gameObject) });
        // The power field is read and written through reflection, starting at 3.
        var field = typeof(Inventory).GetField(power);
        field.SetValue(Inv(), 3);
        EnemyHP orc = Orc(2).GetComponent<EnemyHP>();
        ExplosiveBarrel barrel = Barrel(BarrelType.FIRE, 2);
        Tick();
        Input.Press("Fire2");
        Tick();
        Assert.True(weapon.GetComponent<Animator>().GetBool("isAttacking2"));
        Input.Release("Fire2");
        // DealDamage spends the primary cost (3 to 2) and deals 20 (100 to 80). It also sets off
        // the fire barrel at z 2.
        weapon.SendMessage("DealDamage");
        Assert.Equal((80, 2), (orc.HP, (int)field.GetValue(Inv())));
        Assert.True(barrel.GetComponent<Animator>().GetBool("used"));
        // ShootBomb spends the secondary cost (2 to 0) and launches exactly one projectile
        // forward.
        weapon.SendMessage("ShootBomb");
        Assert.Equal(0, (int)field.GetValue(Inv()));
        Assert.Equal(2f, Shots.Single().GetComponent<Rigidbody>().velocity.z, 3);
        // With no power left, DealDamage does nothing and the orc stays at 80.
        weapon.SendMessage("DealDamage");
        Assert.Equal(80, orc.HP);
        // AttackOver hides the weapon and returns to the sword in slot 0.
        weapon.SendMessage("AttackOver");
        Assert.Equal(0, Switch().WeaponIndex);
        Assert.True(map.Sword.activeSelf && !weapon.gameObject.activeSelf);
    }

    [Fact]
    public void TheBowShootsAnArrowForwardThatHurtsTheEnemyOnceAndOutOfArrowsGoesBackToTheSword()
    {
        Survival();
        GameObject arrow = Projectile(typeof(ArrowProjectileScript));
        arrow.GetComponent<ArrowProjectileScript>().explosionsound = arrow.GetComponent<AudioSource>();
        BowWeapon bow = Weapon<BowWeapon>(1, new { ArrowProjectile = arrow, FireBall_Force = 1000f, Primary_Attack_EnergySpending = 1, Arrow = Inactive("Arrow") });
        Set(bow, new { ShootPoint = Make("ShootPoint", bow.gameObject), a = bow.GetComponent<AudioSource>() });
        // One arrow in stock. EnableArrow shows the arrow on the bow before the shot.
        Inv().arrows = 1;
        bow.EnableArrow();
        Assert.True(bow.Arrow.activeSelf);
        bow.SendMessage("ShootArrow");
        GameObject shot = Shots.Single();
        float from = bow.ShootPoint.transform.position.z;
        EnemyHP orc = Orc(5).GetComponent<EnemyHP>();
        // After 0.15 s the shot is 4 units past the shoot point and the stock is 0.
        Tick(0.15f);
        Assert.Equal((0, from + 4), (Inv().arrows, (float)Math.Round(shot.transform.position.z, 3)));
        // Two collision messages hurt only once: 50 damage.
        shot.SendMessage("OnCollisionEnter", new Collision(orc.gameObject));
        shot.SendMessage("OnCollisionEnter", new Collision(orc.gameObject));
        Assert.Equal(50, orc.HP);
        // With no arrows, a second ShootArrow leaves the count at 0. AttackOver returns to the
        // sword, and the flying arrow is gone within five seconds.
        bow.SendMessage("ShootArrow");
        Assert.Equal(0, Inv().arrows);
        bow.AttackOver();
        Assert.Equal(0, Switch().WeaponIndex);
        Tick(5);
        Assert.True(!shot);
    }

    [Fact]
    public void ABombBlastsTheEnemiesInRangeAndShakesTheCamera()
    {
        Map1 m = Survival();
        GameObject bomb = Projectile(typeof(ShakeScript), typeof(Renderer), typeof(BombExplosion));
        // The bomb uses its own particle system, audio and renderer for every effect field; its
        // blast deals 60 within 3.
        Set(bomb.GetComponent<BombExplosion>(), new { Explosion = bomb.GetComponent<ParticleSystem>(), fusefire = bomb.GetComponent<ParticleSystem>(),
            explosionsound = bomb.GetComponent<AudioSource>(), r = bomb.GetComponent<Renderer>(), r2 = bomb.GetComponent<Renderer>(), explosiondamage = 60, explosionrange = 3 });
        BombWeapon thrower = Weapon<BombWeapon>(3, new { BombProjectile = bomb, Bomb_Force = 10f, Primary_Attack_EnergySpending = 1 });
        thrower.ShootPoint = Make("ShootPoint", thrower.gameObject, z: 4);
        Inv().bombs = 1;
        thrower.SendMessage("ShootBomb");
        GameObject shot = Shots.Single();
        Tick();
        // The near orc at z 5 is the one struck; the far one is four units beyond it.
        EnemyHP near = Orc(5).GetComponent<EnemyHP>(), far = Orc(9).GetComponent<EnemyHP>();
        shot.SendMessage("OnCollisionEnter", new Collision(near.gameObject));
        Tick();
        // The near orc loses 60 (100 to 40) and the far one nothing. The bomb hides its collider
        // and renderer and shakes the camera.
        Assert.Equal((40, 100), (near.HP, far.HP));
        Assert.False(shot.GetComponent<Collider>().enabled || shot.GetComponent<Renderer>().enabled);
        Assert.NotEqual(0f, m.Player.GetComponentInChildren<Camera>().transform.localPosition.magnitude);
    }

    [Fact]
    public void TheFireStaffShootsOneOrThreeFireballsThatBurnTheEnemyHit()
    {
        Survival();
        GameObject ball = Projectile(typeof(FireBallExplosion));
        Set(ball.GetComponent<FireBallExplosion>(), new { Explosion = ball.GetComponent<ParticleSystem>(), fire = ball.GetComponent<ParticleSystem>(),
            explosionsound = ball.GetComponent<AudioSource>() });
        // A single fireball costs 1 and the triple costs 3, fired from three shoot points.
        FireStaff staff = Weapon<FireStaff>(2, new { FireballProjectile = ball, FireBall_Force = 10f, Primary_Attack_EnergySpending = 1, Secondary_Attack_EnergySpending = 3 });
        staff.ShootPoint = new[] { Make("Left", staff.gameObject), Make("Middle", staff.gameObject), Make("Right", staff.gameObject) };
        Inv().WandPower = 3;
        // From 3 power, a single shot leaves 2, which is too little for the triple, so one shot
        // exists. Refilled to 3, the triple spends all of it and adds three, making four.
        staff.SendMessage("ShootFireball");
        staff.SendMessage("ShootTripleFireBall");
        Assert.Single(Shots);
        Inv().WandPower = 3;
        staff.SendMessage("ShootTripleFireBall");
        Assert.Equal((0, 4), (Inv().WandPower, Shots.Length));
        EnemyHP orc = Orc(5).GetComponent<EnemyHP>();
        // One fireball hit costs the orc 30.
        Shots[1].SendMessage("OnCollisionEnter", new Collision(orc.gameObject));
        Assert.Equal(70, orc.HP);
    }

    [Fact]
    public void TheIceBallBlastsTheEnemiesAndBarrelsInRange()
    {
        Survival();
        GameObject ball = Projectile(typeof(IceBallProjectile));
        IceBallProjectile ice = Set(ball.GetComponent<IceBallProjectile>(), new { Explosion = ball.GetComponent<ParticleSystem>(),
            projectilevfx = ball.GetComponent<ParticleSystem>(), explosionsound = ball.GetComponent<AudioSource>(), explosiondamage = 25, explosionrange = 3 });
        // Placed directly at z 5 instead of being fired.
        GameObject shot = Object.Instantiate(ball, new Vector3(0, 0, 5), Quaternion.identity);
        // The near orc at z 6 (1 away) loses 25 and the far orc at z 9 (4 away) is outside range
        // 3. The barrel at z 4 is set off, and the ball is destroyed within two seconds.
        EnemyHP near = Orc(6).GetComponent<EnemyHP>(), far = Orc(9).GetComponent<EnemyHP>();
        ExplosiveBarrel barrel = Barrel(BarrelType.FIRE, 4);
        Tick();
        shot.SendMessage("OnCollisionEnter", new Collision(near.gameObject));
        Assert.Equal((75, 100), (near.HP, far.HP));
        Assert.True(barrel.GetComponent<Animator>().GetBool("used"));
        Tick(2);
        Assert.True(!shot);
    }

    static T Pickup<T>(object fields) where T : MonoBehaviour, new()
    {
        // The pickup gets four child item objects as its `pickups` array before the other fields
        // are set.
        GameObject go = Make(typeof(T).Name, z: 3);
        T pickup = go.AddComponent<T>();
        typeof(T).GetField("pickups").SetValue(pickup, Enumerable.Range(0, 4).Select(i => Make("Item" + i, go)).ToArray());
        Set(pickup, fields);
        Tick();
        return pickup;
    }

    static void Take(MonoBehaviour pickup, int item)
    {
        // Rerolls RandomPickup until the wanted item is the active one. It then enters twice to
        // check that a second touch gives nothing more.
        var items = (GameObject[])pickup.GetType().GetField("pickups").GetValue(pickup);
        while (!items[item].activeSelf) pickup.SendMessage("RandomPickup");
        pickup.SendMessage("OnTriggerEnter", PlayerCollider);
        pickup.SendMessage("OnTriggerEnter", PlayerCollider);
    }

    [Fact]
    public void APickupGivesItsItemWithSoundAndNoticeAndTheFirstTimeSwitchesToItsWeapon()
    {
        Map1 m = Survival();
        Slots();
        CommonPickup pickup = Pickup<CommonPickup>(new { ArrowsPerPickup = 10, BombsPerPickup = 2, WandPowerPerPickup = 5 });
        // Item 0 gives 10 arrows.
        Take(pickup, 0);
        Inventory inv = Inv();
        WeaponSwitch ws = Switch();
        // The first pickup gives 10 arrows and ItemsTaken 1, shows the bow notice and first spot
        // with "10" and ItemSprite0, and plays a sound. Being the first bow pickup, it switches to
        // slot 1.
        Assert.Equal((10, 1), (inv.arrows, m.gm.ItemsTaken));
        Assert.True(inv.notifications[1].activeSelf && inv.gameobjectSpots[0].activeSelf);
        Assert.Equal(("10", "ItemSprite0"), (inv.texts[0].text, inv.image_Spots[0].sprite.name));
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(ws.Bowtaken && ws.WeaponIndex == 1 && ws.Weapons[1].activeSelf && !ws.Weapons[0].activeSelf && ws.WeaponIcons[1].activeSelf);
        // Alpha1 returns to the sword with its icon; Alpha3 leaves the index at 0.
        Key("Alpha1");
        Assert.True(ws.WeaponIndex == 0 && ws.Weapons[0].activeSelf && ws.WeaponIcons[0].activeSelf && !ws.WeaponIcons[1].activeSelf);
        Key("Alpha3");
        Assert.Equal(0, ws.WeaponIndex);
        Tick(2);
        // A second arrow pickup brings the total to 20 without switching and fills the second
        // spot.
        Take(pickup, 0);
        Assert.Equal((20, 0), (inv.arrows, ws.WeaponIndex));
        Assert.True(inv.gameobjectSpots[1].activeSelf);
        // Alpha2 now reaches the bow.
        Key("Alpha2");
        Assert.Equal(1, ws.WeaponIndex);
        // Two seconds later the first spot has cleared while the second stays.
        Tick(2);
        Assert.False(inv.gameobjectSpots[0].activeSelf);
        Assert.True(inv.gameobjectSpots[1].activeSelf);
        // Running out of arrows hides the bow notice.
        inv.arrows = 0;
        Tick();
        Assert.False(inv.notifications[1].activeSelf);
    }

    [Fact]
    public void LegendaryPickupsGivePowerAndTheShieldPickupGivesShield()
    {
        Map1 m = Survival();
        Slots();
        // Item 0 of the legendary pickup gives 30 IcePower and item 3 of the common one gives 100
        // shield. Together they count two items, and the ice sword in slot 6 becomes current.
        Take(Pickup<LegendaryPickup>(new { PowerPerPickup = 30 }), 0);
        Take(Pickup<CommonPickup>(new { ArrowsPerPickup = 10 }), 3);
        Assert.Equal((30, 100, 2), (Inv().IcePower, m.php.shield, m.gm.ItemsTaken));
        Assert.True(Inv().notifications[6].activeSelf && Switch().IceSwordtaken && Switch().Weapons[6].activeSelf);
        Assert.Equal(6, Switch().WeaponIndex);
        Assert.Equal("ItemSprite5", Inv().image_Spots[0].sprite.name);
    }

    [Fact]
    public void AHitTakesHpWithMarkerSoundAndEffectAndAKillCountsOnce()
    {
        Map1 m = Survival();
        EnemyHP orc = Orc().GetComponent<EnemyHP>();
        int killed = m.gm.stat.m_gameKilledEnemies;
        // 30 damage leaves 70 and records 30 inflicted. It also trips the hit marker, the hit
        // effect and the "Hit" sound.
        orc.TakeDamage(30);
        Assert.Equal((70, 30), (orc.HP, m.gm.DamageInflicted));
        Assert.True(GameObject.FindWithTag("H_Marker").GetComponent<Animator>().GetBool("hit") && orc.hitvfx.isPlaying);
        AudioSource sound = orc.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip.name == "Hit");
        // The next 70 reach 0 and count one kill. The extra 70 leave HP at 0 and count nothing,
        // and no gore happens at exactly 0.
        orc.TakeDamage(70);
        orc.TakeDamage(70);
        Assert.Equal((0, 1, killed + 1), (orc.HP, m.gm.KillCount, m.gm.stat.m_gameKilledEnemies));
        Assert.False(orc.GoreActivated);
    }

    [Fact]
    public void BelowMinus20TheOrcIsDismemberedAndBelowMinus50BlownHarder()
    {
        Map1 m = Survival();
        EnemyHP weak = Orc().GetComponent<EnemyHP>(), strong = Orc(20).GetComponent<EnemyHP>();
        // 121 leaves -21 (below -20) and 151 leaves -51 (below -50). Both are dismembered, 18 body
        // parts are counted for the two, and the pieces fly up at 12 and 24 respectively.
        weak.TakeDamage(121);
        strong.TakeDamage(151);
        foreach (EnemyHP orc in new[] { weak, strong })
        {
            Assert.True(orc.GoreActivated && orc.GoreMesh.activeSelf && orc.clubs.All(c => !c.activeSelf));
            Assert.False(orc.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
            Assert.StartsWith("Dismember", orc.GetComponent<AudioSource>().clip.name);
        }
        Assert.Equal(18, m.gm.BodypartsCounter);
        Assert.Equal(12f, weak.GoreMesh.GetComponentInChildren<Rigidbody>().velocity.y, 2);
        Assert.Equal(24f, strong.GoreMesh.GetComponentInChildren<Rigidbody>().velocity.y, 2);
    }

    [Fact]
    public void DummiesVanishMagicBallsTurnBackAndTheDeadBleedWithoutGore()
    {
        Survival();
        Make("FINAL_BOSS");
        EnemyHP dummy = Enemy("Dummy", EnemyType.DUMMY, 10), ball = Enemy("Ball", EnemyType.MAGIC_BALL, 10);
        ball.gameObject.AddComponent<HomingMagic>();
        EnemyHP bleeding = Orc().GetComponent<EnemyHP>(), gory = Orc(10).GetComponent<EnemyHP>();
        DeathBlood[] blood = new[] { bleeding, gory }.Select(o => Make("Blood", o.gameObject).AddComponent<DeathBlood>()).ToArray();
        foreach (DeathBlood b in blood) b.Blood = new[] { Inactive("Drop", b.gameObject), Inactive("Pool", b.gameObject) };
        Tick();
        // One point hides the dummy and reverses the magic ball.
        dummy.TakeDamage(1);
        ball.TakeDamage(1);
        // 100 leaves the orc at exactly 0, which shows both blood objects. 130 leaves -30,
        // dismembered, and its blood stays hidden.
        bleeding.TakeDamage(100);
        gory.TakeDamage(130);
        Tick();
        Assert.False(dummy.gameObject.activeSelf);
        Assert.True(ball.GetComponent<HomingMagic>().reversed);
        Assert.True(blood[0].Blood.All(b => b.activeSelf));
        Assert.False(blood[1].Blood.Any(b => b.activeSelf));
    }

    [Fact]
    public void BarrelsBlastChainFreezeBurnOrPoison()
    {
        Map1 m = Survival();
        EnemyHP orc = Orc(4).GetComponent<EnemyHP>();
        GenericOrcAI cold = Orc(21).GetComponent<GenericOrcAI>();
        // Barrels at z 5, 7.5, 20, 30 and 40, each with range 3 and damage 40.
        ExplosiveBarrel normal = Barrel(BarrelType.NORMAL, 5), chained = Barrel(BarrelType.NORMAL, 7.5f), ice = Barrel(BarrelType.ICE, 20),
            poison = Barrel(BarrelType.POISON, 30), fire = Barrel(BarrelType.FIRE, 40);
        Tick();
        // The normal barrel at 5 takes the orc at 4 from 100 to 60. It also sets off the barrel
        // 2.5 away, hiding its renderer and collider, plays its effect and sound, and shakes the
        // camera.
        normal.explode();
        Assert.Equal(60, orc.HP);
        Assert.False(chained.Renderers[0].enabled || chained.GetComponent<Collider>().enabled);
        Assert.True(normal.vfx.isPlaying && normal.GetComponent<AudioSource>().isPlaying);
        Tick();
        Assert.NotEqual(0f, m.Player.GetComponentInChildren<Camera>().transform.localPosition.magnitude);
        // The ice barrel at 20 freezes the orc at 21 to speed 0.
        ice.explode();
        Assert.True(cold.Ice.activeSelf);
        Assert.Equal(0f, cold.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        // The poison barrel hides its renderer; the fire barrel stays visible and is flagged used.
        poison.explode();
        fire.explode();
        Assert.False(poison.Renderers[0].enabled);
        Assert.True(fire.Renderers[0].enabled && fire.GetComponent<Animator>().GetBool("used"));
        // Ten seconds destroy the normal and ice barrels but not the poison one. Ten more destroy
        // the poison barrel while the fire barrel remains.
        Tick(10);
        Assert.True(!normal && !ice && poison);
        Tick(10);
        Assert.True(!poison && fire);
    }

    [Fact]
    public void PoisonCloudsHurtEnemiesOrThePlayerAndTheIceCloudFreezesOrcs()
    {
        Map1 m = Survival();
        GameObject orc = Orc();
        KillerCloud poison = Make("Poison").AddComponent<KillerCloud>();
        EnemyKillerCloud enemyPoison = Make("EnemyPoison").AddComponent<EnemyKillerCloud>();
        IceCloud ice = Make("Ice").AddComponent<IceCloud>();
        poison.cloudDamage = 5;
        enemyPoison.cloudDamage = 7;
        Make("Explosion").AddComponent<Explosion>();
        // With an Explosion component present, the fog end set to 50 reads 300 after one frame.
        RenderSettings.fogEndDistance = 50;
        Tick();
        // Every cloud is sent a hit on both the orc and the player. The orc loses 5, matching
        // KillerCloud's damage, and the player loses 7, matching EnemyKillerCloud's; the orc also
        // ends up frozen.
        foreach (GameObject hit in new[] { orc, m.Player })
            foreach (MonoBehaviour cloud in new MonoBehaviour[] { poison, enemyPoison, ice }) cloud.SendMessage("OnParticleCollision", hit);
        Assert.Equal((95, 93), (orc.GetComponent<EnemyHP>().HP, m.php.hp));
        Assert.True(orc.GetComponent<GenericOrcAI>().Ice.activeSelf);
        Assert.Equal(300f, RenderSettings.fogEndDistance);
    }
}
