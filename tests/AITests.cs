/*
 * Tests for enemy and ally AI on the survival map: orcs choose, chase and strike the nearest
 * target, ice freezes them, the golem's blow hits everything around it, knights fight orcs, and
 * the two bosses fire their projectiles and final attack. Each test builds objects with the shared
 * GameTest helpers and advances time with Tick. It sends the Unity message names that animation
 * events or physics would otherwise deliver, then checks HP, animator flags, agent destinations
 * and object lifetimes. Boss gives both boss tests the same start: a 1000-HP boss with its AI, a
 * manager holding a 100-point slider and bar canvas, and a detection child.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static Map1;

public class AITests : GameTest
{
    static GameObject Knight(float x, float z)
    {
        GameObject knight = Make("Knight", tag: "Grunt", x: x, z: z);
        knight.AddComponent<Collider>();
        knight.AddComponent<Animator>();
        knight.AddComponent<NavMeshAgent>();
        knight.AddComponent<AudioSource>();
        knight.AddComponent<AllyHP>().HP = 50;
        return knight;
    }

    [Fact]
    public void OrcsChaseTheClosestTargetAttackInReachHurtItAndAreRemovedWhenDead()
    {
        Survival();
        // `orc` starts six units out and `near` one unit behind. Only `near` gets a detection
        // message for the player, and after 1.05 s its attack must not be over.
        GameObject orc = Orc(6), near = Orc(-1);
        GameObject knight = Knight(0, 3);
        near.GetComponentInChildren<DetectionScript>().SendMessage("OnTriggerStay", PlayerCollider);
        Tick(1.05f);
        Assert.False(near.GetComponent<GenericOrcAI>().AttackOver);
        NavMeshAgent agent = orc.GetComponent<NavMeshAgent>();
        // The knight at z 3 is three units from the orc at z 6, closer than the player at the
        // origin. So the orc's agent heads for z 3 with no detection message needed.
        Assert.Equal(3f, agent.destination.z);
        Assert.True(orc.transform.position.z < 6);
        DetectionScript detection = orc.GetComponentInChildren<DetectionScript>();
        // Detecting the knight in reach makes the orc attack within one frame.
        detection.SendMessage("OnTriggerStay", knight.GetComponent<Collider>());
        Tick();
        Animator anim = orc.GetComponent<Animator>();
        Assert.True(anim.GetBool("IsAttacking"));
        // InflictDamage stands in for the animation event. The knight is moved to z 30 and
        // OnTriggerExit is sent before AttackEnded, so the orc has nothing in reach when the swing
        // ends.
        orc.SendMessage("InflictDamage");
        knight.transform.position = new Vector3(0, 0, 30);
        detection.SendMessage("OnTriggerExit", knight.GetComponent<Collider>());
        orc.SendMessage("AttackEnded");
        // 50 HP minus the orc's blow gives 40, and AttackEnded has cleared IsAttacking.
        Assert.Equal(40, knight.GetComponent<AllyHP>().HP);
        Assert.False(anim.GetBool("IsAttacking"));
        // After 1.2 s with the knight gone, the orc retargets the player at z 0.
        Tick(1.2f);
        Assert.Equal(0f, agent.destination.z);
        // 100 damage kills the orc. One frame later it is untagged, flagged IsDead and has its
        // collider off. Six more seconds later Unity's overloaded bool reports it destroyed.
        orc.GetComponent<EnemyHP>().TakeDamage(100);
        Tick();
        Assert.True(orc.CompareTag("Untagged") && anim.GetBool("IsDead") && !orc.GetComponent<Collider>().enabled);
        Tick(6);
        Assert.True(!orc);
    }

    [Fact]
    public void IceFreezesAnOrcForEightSecondsAndDeathThawsIt()
    {
        Survival();
        GenericOrcAI orc = Orc().GetComponent<GenericOrcAI>();
        Animator anim = orc.GetComponent<Animator>();
        // GetSlow freezes at once, setting both the agent speed and the animator speed to 0.
        orc.GetSlow();
        Assert.Equal((0f, 0f), (orc.GetComponent<NavMeshAgent>().speed, anim.speed));
        // 7.9 s is still inside the eight-second freeze. Another 0.2 s passes it, restoring agent
        // speed 3.5 and animator speed 1 and hiding the ice.
        Tick(7.9f);
        Assert.True(orc.Ice.activeSelf);
        Tick(0.2f);
        Assert.Equal((3.5f, 1f), (orc.GetComponent<NavMeshAgent>().speed, anim.speed));
        Assert.False(orc.Ice.activeSelf);
        // Freezing again and then killing checks that death clears the ice and animator speed
        // without waiting out the eight seconds.
        orc.GetSlow();
        orc.GetComponent<EnemyHP>().TakeDamage(100);
        Assert.False(orc.Ice.activeSelf);
        Assert.Equal(1f, anim.speed);
    }

    [Fact]
    public void TheGolemsBlowHurtsThePlayerAndTheOrcsAroundIt()
    {
        Map1 m = Survival();
        // A 500-HP golem starting at z 12, whose blow is set to 30.
        EnemyHP golem = Enemy("Golem", EnemyType.GOLEM, 500, 12);
        golem.gameObject.AddComponent<GolemAI>().Main_Attack_Damage = 30;
        DetectionScript detection = Make("Detection", golem.gameObject).AddComponent<DetectionScript>();
        // Half a second is enough for it to walk below z 11 toward the player.
        Tick(0.5f);
        Assert.True(golem.transform.position.z < 11);
        // Moved to z 1 with an orc at z 3, the golem has both the player and the orc close by when
        // it strikes.
        golem.transform.position = new Vector3(0, 0, 1);
        EnemyHP orc = Orc(3).GetComponent<EnemyHP>();
        Tick();
        detection.SendMessage("OnTriggerStay", PlayerCollider);
        Tick();
        Assert.True(golem.GetComponent<Animator>().GetBool("IsAttacking"));
        // The player steps sideways after the attack has begun. The rotation must stay as it was,
        // so the golem does not turn mid-blow.
        Quaternion facing = golem.transform.rotation;
        m.Player.transform.position = new Vector3(2, 0, 1);
        Tick();
        Assert.Equal(facing, golem.transform.rotation);
        golem.SendMessage("InflictDamage");
        // The player's 70 reflects the 30-point Main_Attack_Damage, and the orc nearby ends at
        // -100. The golem's own 500 HP are untouched, so the blow skips its owner.
        Assert.Equal((70, -100, 500), (m.php.hp, orc.HP, golem.HP));
    }

    [Fact]
    public void KnightsIdleWithoutEnemiesThenChaseAttackAndHurtTheClosestAndDie()
    {
        Map1 m = Survival();
        m.GameManager.AddComponent<AllyAIManager>();
        GameObject knight = Knight(10, 0);
        Set(knight.AddComponent<GenericAllyAI>(), new { Main_Attack_Damage = 25, AttackRange = 2f });
        Animator anim = knight.GetComponent<Animator>();
        // With no orc on the map, after 1.05 s the knight idles: IsIddle is set and IsRunning is
        // clear.
        Tick(1.05f);
        Assert.True(anim.GetBool("IsIddle") && !anim.GetBool("IsRunning"));
        // Two orcs appear. Only the one kept as `near` should take the blow, so the knight must
        // pick the closer target.
        EnemyHP near = Orc(1.5f, 10).GetComponent<EnemyHP>();
        Orc(8, 10);
        Tick(1);
        Assert.True(anim.GetBool("IsAttacking"));
        knight.SendMessage("InflictDamage");
        knight.SendMessage("AttackEnded");
        // Main_Attack_Damage of 25 takes the near orc from 100 to 75, and AttackEnded clears
        // IsAttacking.
        Assert.Equal(75, near.HP);
        Assert.False(anim.GetBool("IsAttacking"));
        // 60 damage exceeds the knight's 50 HP, so on the next frame it is untagged and flagged
        // IsDead.
        knight.GetComponent<AllyHP>().TakeDamage(60);
        Tick();
        Assert.True(knight.CompareTag("Untagged") && anim.GetBool("IsDead"));
    }

    static EnemyHP Boss<TBoss, TManager>(string name, object fields) where TBoss : MonoBehaviour, new() where TManager : MonoBehaviour, new()
    {
        // The boss has 1000 HP. Its manager's slider has maxValue 100, so the bar reads remaining
        // HP as a percentage. The final Tick lets the new components run once before the test uses
        // the boss.
        EnemyHP boss = Enemy(name, EnemyType.BOSS, 1000, 2);
        Set(boss.gameObject.AddComponent<TBoss>(), fields);
        Set(boss.gameObject.AddComponent<TManager>(), new { sl = Set(Make("Bar").AddComponent<Slider>(), new { maxValue = 100f }), bar = Make("BarCanvas") });
        Make("Detection", boss.gameObject).AddComponent<BossDetectionScript>();
        Tick();
        return boss;
    }

    [Fact]
    public void TheGolemBossBlastsAroundAndSendsAHomingShockwaveThatHurtsOnceAndExpires()
    {
        Map1 m = Survival();
        // The shockwave prefab carries a NavMeshAgent to home on the player and deals 15 on
        // contact.
        GameObject wave = Prefab("Shockwave", typeof(NavMeshAgent), typeof(Collider), typeof(HomingShockwave));
        wave.GetComponent<HomingShockwave>().Damage = 15;
        EnemyHP boss = Boss<GolemBoss, GolemBossAIManager>("Golem", new
        {
            areaDamageRange = 5f, areaDamage = 20, Shockwave = wave, ps = new[] { Effect() }, psAttack3 = Effect(), prepShock = Effect()
        });
        GolemBossAIManager ai = boss.GetComponent<GolemBossAIManager>();
        Assert.Equal(100f, ai.sl.value);
        // areaAttack with areaDamage 20 and range 5 takes the player from 100 to 80.
        boss.SendMessage("areaAttack");
        Assert.Equal(80, m.php.hp);
        // Two waves are spawned. After one frame the first wave's agent aims at the player at z 0.
        boss.SendMessage("InstanceHomingShockwave");
        boss.SendMessage("InstanceHomingShockwave");
        Tick();
        HomingShockwave[] waves = GameObject.FindObjectsOfType<HomingShockwave>();
        Assert.Equal(0f, waves[0].GetComponent<NavMeshAgent>().destination.z);
        // Two enter messages on the same wave cost only 15 (80 to 65) and destroy that wave. The
        // other wave lives until its lifetime ends within eight seconds.
        waves[0].SendMessage("OnTriggerEnter", PlayerCollider);
        waves[0].SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(65, m.php.hp);
        Assert.True(!waves[0] && waves[1]);
        Tick(8);
        Assert.True(!waves[1]);
        // 1000 - 600 leaves 400 of 1000 HP, so the bar shows 40.
        boss.TakeDamage(600);
        Tick();
        Assert.Equal(40f, ai.sl.value);
        // The last 400 kill the boss: the bar hides, IsDead is set and the first particle system
        // stops.
        boss.TakeDamage(400);
        Tick();
        Assert.False(ai.bar.activeSelf);
        Assert.True(boss.GetComponent<Animator>().GetBool("IsDead") && !boss.GetComponent<GolemBoss>().ps[0].isPlaying);
    }

    [Fact]
    public void TheBossesAttacksFollowTheirRemainingHp()
    {
        Survival();
        // The golem boss gets an empty particle array and the final boss a bare FinalAttack
        // object, which is all AttackPlayer needs here.
        EnemyHP golem = Boss<GolemBoss, GolemBossAIManager>("Golem", new { ps = new ParticleSystem[0] });
        EnemyHP final = Boss<FinalBossAI, FinalBossAIManager>("FINAL_BOSS", new { FinalAttack = Make("FinalAttack") });
        foreach (EnemyHP boss in new[] { golem, final })
        {
            Animator anim = boss.GetComponent<Animator>();
            NavMeshAgent agent = boss.GetComponent<NavMeshAgent>();
            // Picks whichever manager the boss carries. Using dynamic lets a single AttackPlayer
            // call serve both manager types.
            dynamic ai = boss.GetComponent<GolemBossAIManager>() ?? (MonoBehaviour)boss.GetComponent<FinalBossAIManager>();
            // Third calls AttackPlayer up to `tries` times and stops at the first call that leaves
            // IsAttacking3 set.
            bool Third(int tries) => Enumerable.Range(0, tries).Any(i => { ai.AttackPlayer(agent, anim, boss.gameObject, boss.gameObject); return anim.GetBool("IsAttacking3"); });
            // At full 1000 HP, a hundred calls never choose the third attack. At 500 HP at least
            // one of a hundred does.
            Assert.False(Third(100));
            boss.HP = 500;
            Assert.True(Third(100));
        }
    }

    [Fact]
    public void TheFinalBossFiresHomesMagicThatAHitSendsBackAndAtZeroTheLastAttackRunsToTheEnding()
    {
        Map1 m = Survival();
        // A fireball moving at speed 10. One second after leaving the boss at z 2 it is at about z
        // 12.
        GameObject fireball = Prefab("Fireball", typeof(ParticleBullet));
        fireball.GetComponent<ParticleBullet>().speed = 10;
        // The homing magic ball is itself a 10-HP enemy, so the player can hit it and send it
        // back.
        GameObject magic = Prefab("Magic", typeof(Collider), typeof(AudioSource), typeof(NavMeshAgent), typeof(EnemyHP), typeof(HomingMagic));
        magic.tag = "Enemy";
        Set(magic.GetComponent<EnemyHP>(), new { HP = 10, MyType = EnemyType.MAGIC_BALL, hitvfx = magic.AddComponent<ParticleSystem>() });
        Set(magic.GetComponent<HomingMagic>(), new { Damage = 12, vfxExp = Make("Burst", magic).AddComponent<ParticleSystem>() });
        // LastAttack starts inactive. Its six dummies, final dummy and ending object mark the
        // stages it goes through.
        LastAttack last = Inactive("LastAttack").AddComponent<LastAttack>();
        last.gameObject.AddComponent<NavMeshAgent>();
        Set(last, new { p = Effect(), explosionrange = 4f, explosiondamage = 5, dummies = Enumerable.Range(0, 6).Select(i => Make("Dummy" + i)).ToArray(),
            FinalDummy = Inactive("FinalDummy"), Ending = Inactive("Ending") });
        EnemyHP boss = Boss<FinalBossAI, FinalBossAIManager>("FINAL_BOSS", new
        {
            GiantFireball = fireball, Shockwave = magic, ShockwavePoints = new[] { Make("Left", z: 2), Make("Right", z: 2) }, FinalAttack = last.gameObject
        });
        // The test expects two magic balls, one per shockwave point, besides the single fireball.
        boss.SendMessage("InstanceGiantFireball");
        boss.SendMessage("InstanceHomingShockwave");
        Tick(1);
        Assert.Equal(12f, GameObject.FindObjectsOfType<ParticleBullet>()[0].transform.position.z, 1);
        HomingMagic[] balls = GameObject.FindObjectsOfType<HomingMagic>();
        // The first ball hits the player for 12 (100 to 88). The second is hit for 1, which turns
        // it: after a frame it aims at the boss at z 2 and costs it 10 (1000 to 990). Both balls
        // are gone afterwards.
        balls[0].SendMessage("OnCollisionEnter", new Collision(m.Player));
        balls[1].GetComponent<EnemyHP>().TakeDamage(1);
        Tick();
        Assert.Equal(2f, balls[1].GetComponent<NavMeshAgent>().destination.z);
        balls[1].SendMessage("OnCollisionEnter", new Collision(boss.gameObject));
        Assert.Equal((88, 990), (m.php.hp, boss.HP));
        Assert.True(!balls[0] && !balls[1]);

        // 990 more damage brings the boss to zero. The boss and its bar hide and LastAttack
        // becomes active.
        boss.TakeDamage(990);
        Tick();
        Assert.False(boss.gameObject.activeSelf || boss.GetComponent<FinalBossAIManager>().bar.activeSelf);
        Assert.True(last.gameObject.activeSelf);
        // After 1.1 s its explosion costs the player 5 (88 to 83).
        Tick(1.1f);
        Assert.Equal(83, m.php.hp);
        // Hiding all six dummies reveals the final dummy. Hiding that one finalizes the game,
        // shows the ending and deactivates LastAttack.
        foreach (GameObject dummy in last.dummies) dummy.SetActive(false);
        Tick();
        Assert.True(last.FinalDummy.activeSelf);
        last.FinalDummy.SetActive(false);
        Tick();
        Assert.True(last.GameFinalized && last.Ending.activeSelf && !last.gameObject.activeSelf);
    }
}
