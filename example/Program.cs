using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays a short survival game on "Map1" with the scripts as they stand. The example does the host's part, the one
/// Unity does: it builds the scene's objects when the scene loads, steps the frames, presses the keys and sends the
/// messages that Unity's physics (OnTriggerStay) and animator (DealDamage, InflictDamage, AttackEnded) would send.
/// </summary>
public static class Program
{
    const float FrameTime = 0.05f;
    static Map1 map;
    static float clock;

    static void Say(string line) => Console.WriteLine($">> [{clock,6:F2} s] {line}");

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            map = Map1.Build();
            Say($"scene {scene.name} loaded (build index {scene.buildIndex})");
        };
        SceneManager.LoadScene("Map1");
        Play();

        GameOverScript screen = map.gameOver;
        Say($"the HUD's kill counter shows {map.gm.killtext.text}");
        Say($"GAME OVER: enemies killed {screen.EnemiesKilled.text}, enemies spawned {screen.EnemiesSpawned.text}, " +
            $"flying bodyparts {screen.FlyingBodyparts.text}, weapons picked {screen.WeaponsPicked.text}, " +
            $"damage taken {screen.DamageTaken.text}, damage inflicted {screen.DamageInflicted.text}");
        Say($"new record shown: {screen.data.activeSelf}; losses in the stats: {map.gm.stat.m_gameLosses}; " +
            $"playing {map.GameManager.GetComponent<AudioSource>().clip.name}; press-any-key shown: {screen.presskey.activeSelf}");

        Say("a key is pressed");
        Input.Press(KeyCode.Space);
        Step();
        Input.Release(KeyCode.Space);
        Step();
        Say($"restarted: kills {map.gm.KillCount}, player hp {map.php.hp}, alive {map.php.alive}, game over shown {map.GameOver.activeSelf}");
    }

    static void Step()
    {
        Engine.Tick(FrameTime);
        clock += FrameTime;
    }

    /// <summary>Frames until the game-over screen asks for a key: the orcs come, the player swings, the orcs strike back.</summary>
    static void Play()
    {
        var attackTime = new Dictionary<GameObject, float>();
        Collider playerCollider = map.Player.GetComponent<Collider>();
        Animator swordAnim = map.Sword.GetComponent<Animator>();
        float sinceSwing = 0;
        string last = "";
        while (!map.gameOver.presskey.activeSelf && clock < 300)
        {
            Step();
            bool orcInReach = false;
            foreach (GameObject orc in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                float distance = Vector3.Distance(orc.transform.position, map.Player.transform.position);
                orcInReach |= distance <= 3;
                orc.GetComponentInChildren<DetectionScript>().gameObject
                    .SendMessage(distance <= 2 ? "OnTriggerStay" : "OnTriggerExit", playerCollider);
                if (!orc.GetComponent<Animator>().GetBool("IsAttacking")) continue;
                attackTime.TryGetValue(orc, out float t);
                attackTime[orc] = t += FrameTime;
                if (t >= 1)
                {
                    attackTime[orc] = 0;
                    orc.SendMessage("InflictDamage");
                    orc.SendMessage("AttackEnded");
                }
            }

            sinceSwing += FrameTime;
            if (orcInReach && map.php.alive && sinceSwing >= 1)
            {
                sinceSwing = 0;
                Input.Press("Fire1");
                Step();
                if (swordAnim.GetBool("isAttacking")) map.Sword.SendMessage("DealDamage");
                Input.Release("Fire1");
            }

            string now = $"enemies spawned {map.gm.EnemiesSpawned}, kills {map.gm.KillCount}, player hp {map.php.hp}, alive {map.php.alive}";
            if (now != last) Say(now);
            last = now;
        }
    }
}
