/*
 * Plays the Map1 survival scene in simulated time and checks spawn timing and group sizes, orc
 * skins and clubs, the music rotation, damage and death, game-over figures, Steam kill stats, the
 * leaderboard notice and cinematic mode. Survival loads the map, and the sceneLoaded hook replaces
 * the shared map with a freshly built one, so each test reads m.gm, m.php and the other parts from
 * that object. Steam stats are compared as differences from values read at the start of a test.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Map1;

public class SurvivalTests : GameTest
{
    [Fact]
    public void EnemiesSpawnAtTheSpawnPointsEveryFewSecondsWhileThePlayerLives()
    {
        Map1 m = Survival();
        // 3.05 s in 0.05 s steps must yield exactly one orc, within 0.2 of a spawn point, and two
        // more seconds one more.
        Tick(3.05f);
        GameObject[] orcs = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Single(orcs);
        Assert.Equal(1, m.gm.EnemiesSpawned);
        Assert.Contains(GameObject.FindGameObjectsWithTag("EnemySpawn"), s => Vector3.Distance(s.transform.position, orcs[0].transform.position) < 0.2f);
        Tick(2);
        Assert.Equal(2, m.gm.EnemiesSpawned);
        // While alive is false, four more seconds must add no spawn.
        m.php.alive = false;
        Tick(4);
        Assert.Equal(2, m.gm.EnemiesSpawned);
    }

    [Fact]
    public void PastLevelTwoSpawnsComeEverySecondAndPastLevelFourInGroupsOfThreeOrFive()
    {
        Map1 m = Survival();
        // With KillCount 6, 4.05 s must give two spawns.
        m.gm.KillCount = 6;
        Tick(4.05f);
        Assert.Equal(2, m.gm.EnemiesSpawned);
        SurvivalModeGM spawner = m.GameManager.GetComponent<SurvivalModeGM>();
        var sizes = new HashSet<int>();
        // At KillCount 16, forty direct spawnType calls must produce groups of exactly 1, 3 and 5
        // between them, and no other size.
        m.gm.KillCount = 16;
        for (int i = 0; i < 40; i++)
        {
            int before = m.gm.EnemiesSpawned;
            spawner.spawnType();
            sizes.Add(m.gm.EnemiesSpawned - before);
        }
        Assert.Equal(new HashSet<int> { 1, 3, 5 }, sizes);
        // EnemiesSpawned must match the live Enemy-tagged objects, so each group member is counted
        // once.
        Assert.Equal(m.gm.EnemiesSpawned, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void OrcsTakeTheSkinByKillCountTheMatchingClubGoreInTheSkinAndAnAnimationSet()
    {
        Map1 m = Survival();
        // At the starting kill count the orc gets GreenSkin and club 0, and its gore mesh must
        // share the very same material instance.
        GameObject first = Orc();
        MaterialRandomizer skin = first.GetComponent<MaterialRandomizer>();
        Assert.Equal("GreenSkin", skin.r.material.name);
        EnemyHP hp = first.GetComponent<EnemyHP>();
        Assert.True(hp.clubs[0].activeSelf);
        hp.GoreMesh.SetActive(true);
        Assert.Same(skin.r.material, hp.GoreMesh.GetComponent<GoryMaterialManager>().gMat[0].material);

        // From KillCount 21, thirty orcs must show more than two skins, each with only the club
        // mapped to its skin, and any unmapped skin with none of the four clubs.
        m.gm.KillCount = 21;
        var clubBySkin = new Dictionary<string, int> { ["BlueSkin"] = 1, ["GreenSkin"] = 0, ["RedSkin"] = 2, ["OrangeSkin"] = 3 };
        var skins = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            GameObject orc = Orc();
            string name = orc.GetComponent<MaterialRandomizer>().r.material.name;
            skins.Add(name);
            GameObject[] clubs = orc.GetComponent<EnemyHP>().clubs;
            Assert.Equal(clubBySkin.TryGetValue(name, out int club) ? new[] { club } : new int[0],
                Enumerable.Range(0, 4).Where(i => clubs[i].activeSelf));
        }
        Assert.True(skins.Count > 2);

        AnimationRandomizer randomizer = Make("Animated").AddComponent<AnimationRandomizer>();
        randomizer.gameObject.AddComponent<Animator>();
        randomizer.AnimSets = Blanks<RuntimeAnimatorController>("Set", 4);
        Tick();
        Assert.Contains(randomizer.GetComponent<Animator>().runtimeAnimatorController, randomizer.AnimSets);
    }

    [Fact]
    public void SurvivalTracksPlayInTurnWithFadesAndWrapAround()
    {
        Map1 m = Survival();
        Object.Destroy(m.GameManager.GetComponent<SurvivalModeGM>());
        AudioSource music = m.GameManager.GetComponent<AudioSource>();
        Assert.Equal("Track1", music.clip.name);
        // Trace: Track1 is at 0.5 volume at 152.6 s and silent at 154.1 s; at 154.45 s Track2
        // plays at 0.25, reaching 1 a second later; at about 306.5 s Track1 is back, so the list
        // wraps around.
        Tick(152.6f);
        Assert.Equal(0.5f, music.volume);
        Tick(1.5f);
        Assert.Equal(0f, music.volume);
        Tick(0.35f);
        Assert.Equal(("Track2", 0.25f), (music.clip.name, music.volume));
        Tick(1);
        Assert.Equal(1f, music.volume);
        Tick(151);
        Assert.Equal("Track1", music.clip.name);
        // After the player dies, Track0 must be the track playing.
        m.php.TakeDamage(100);
        Tick(153);
        Assert.Equal("Track0", music.clip.name);
    }

    [Fact]
    public void TheShieldTakesTheBlowFirstAndDeathShowsTheGameOverScreen()
    {
        Map1 m = Survival();
        // 30 shield absorbs 30 of 50, so hp drops 20 to 80 while damagecounter records all 50; 80
        // more reaches 0 and kills.
        m.php.shield = 30;
        m.php.TakeDamage(50);
        Assert.Equal((0, 80, 50), (m.php.shield, m.php.hp, m.php.damagecounter));
        m.php.TakeDamage(80);
        Assert.False(m.php.alive || m.HUD.activeSelf);
        Assert.True(m.GameOver.activeSelf && m.php.rb.isKinematic && m.php.anim.enabled && m.php.anim.GetBool("die"));
        // A hit after death still adds to damagecounter, 130, but hp stays at 0.
        m.php.TakeDamage(10);
        Assert.Equal((0, 130), (m.php.hp, m.php.damagecounter));
    }

    [Fact]
    public void InTheCampaignThePlayerHpLeavesDeathToTheCampaignManager()
    {
        Map1 m = Survival();
        m.php.CampaignMode = true;
        m.php.TakeDamage(150);
        Assert.True(m.php.alive && m.HUD.activeSelf);
        Assert.False(m.GameOver.activeSelf);
    }

    [Fact]
    public void TheGolemsBlowShakesThePlayersCamera()
    {
        Map1 m = Survival();
        Transform cam = m.Player.GetComponentInChildren<Camera>().transform;
        // The shake script gets a frame to start; the golem's 10-point hit must lower hp and move
        // the camera, and shakeflag plus 0.3 s must return it to the origin.
        ShakeScript bomb = Make("Bomb").AddComponent<ShakeScript>();
        Tick();
        m.php.TakeDamageGolem(10);
        Tick();
        Assert.Equal(90, m.php.hp);
        Assert.NotEqual(0f, cam.localPosition.magnitude);
        bomb.shakeflag();
        Tick(0.3f);
        Assert.Equal(0f, cam.localPosition.magnitude);
    }

    [Fact]
    public void GameOverShowsTheFiguresCountsTheLossPlaysItsTrackAndAKeyRestarts()
    {
        Map1 m = Survival();
        SteamUserStats.GetStat("Losses", out int losses);
        // One orc killed with 130 and 100 taken give the row; spawned is 0 because the orc came
        // from Instantiate, not the spawner.
        Orc().GetComponent<EnemyHP>().TakeDamage(130);
        m.php.TakeDamage(100);
        Tick(0.1f);
        GameOverScript screen = m.gameOver;
        Assert.Equal(new[] { "1", "0", "9", "0", "100", "130" }, new[] { screen.EnemiesKilled, screen.EnemiesSpawned, screen.FlyingBodyparts,
            screen.WeaponsPicked, screen.DamageTaken, screen.DamageInflicted }.Select(t => t.text));
        AudioSource music = m.GameManager.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "Track0");
        SteamUserStats.GetStat("Losses", out int now);
        Assert.Equal(losses + 1, now);
        KeyRestartsAfter(screen.presskey);
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void KillsByOrcKindAreStoredAndANewGameAddsToTheTotals()
    {
        Survival();
        string[] stats = { "KilledEnemies", "KilledIceOrcs", "KilledSavageOrcs", "KilledFireOrcs", "KilledStoneOrcs" };
        int[] before = stats.Select(s => { SteamUserStats.GetStat(s, out int v); return v; }).ToArray();
        // Five orcs with skins 0 to 4 must raise the total by five and each named kind by one, so
        // one skin counts only toward the total.
        foreach (int skin in new[] { 0, 1, 2, 3, 4 })
        {
            GameObject orc = Orc();
            orc.GetComponent<MaterialRandomizer>().randomMat = skin;
            orc.GetComponent<EnemyHP>().TakeDamage(100);
        }
        Tick();
        int[] after = stats.Select(s => { SteamUserStats.GetStat(s, out int v); return v; }).ToArray();
        Assert.Equal(new[] { 5, 1, 1, 1, 1 }, after.Zip(before, (a, b) => a - b));

        // The new game's stats must start from the stored ice-orc total.
        SceneManager.LoadScene("Map1");
        Assert.Equal(after[1], map.gm.stat.m_gameKilledIceOrcs);
    }

    [Fact]
    public void TheLeaderboardKeepsTheBestKillsAndShowsANewRecord()
    {
        // The notice shows only for a score above the best: 1000 sets it, while 999 and an equal
        // 1000 leave it hidden.
        UploadLeaderboardKillsData board = Make("SteamStatsAndLeaderboard").AddComponent<UploadLeaderboardKillsData>();
        GameObject notice = Inactive("NewRecord");
        board.UpdateScores(1000, notice);
        Assert.True(notice.activeSelf);
        notice.SetActive(false);
        board.UpdateScores(999, notice);
        board.UpdateScores(1000, notice);
        Assert.False(notice.activeSelf);
    }

    [Fact]
    public void TheHudFollowsTheKillsAndCinematicModeSwapsCamerasAndFreezesThePlayer()
    {
        Map1 m = Survival();
        m.gm.KillCount = 7;
        Tick();
        Assert.Equal("7", m.gm.killtext.text);
        GameObject cinematic = Make("Cinematic");
        Camera c = cinematic.AddComponent<Camera>();
        AudioListener l = cinematic.AddComponent<AudioListener>();
        c.enabled = l.enabled = false;
        Camera playerCam = m.Player.GetComponentInChildren<Camera>();
        AudioListener playerEars = m.Player.GetComponentInChildren<AudioListener>();
        // Cinematic mode hands sound and view to the given pair, hides the HUD, freezes the body
        // and moves the player to x 4; Fire1 held during it must not start an attack.
        m.gm.AtivateCinematicMode(c, l, Make("StandPoint", x: 4).transform);
        Assert.True(m.gm.CinematicMode && c.enabled && l.enabled && m.php.rb.isKinematic);
        Assert.False(playerCam.enabled || playerEars.enabled || m.HUD.activeSelf);
        Assert.Equal(4f, m.Player.transform.position.x);
        Input.Press("Fire1");
        Tick();
        Assert.False(m.Sword.GetComponent<Animator>().GetBool("isAttacking"));
        Input.Release("Fire1");
        // Leaving must restore every one of those.
        m.gm.DisableCinematicMode(c, l);
        Assert.False(m.gm.CinematicMode || c.enabled || l.enabled || m.php.rb.isKinematic);
        Assert.True(playerCam.enabled && playerEars.enabled && m.HUD.activeSelf);
    }
}
