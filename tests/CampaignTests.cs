/*
 * Tests for the campaign flow: winning and losing a chapter, the spawn cap and boss wins,
 * cinematics that hold and resume spawning, letter-by-letter dialogue, intro and ending sequences,
 * and a few effect components. Campaign turns the loaded Map1 into a campaign map and returns its
 * CampaignManager, and most tests start there before adding the sequence under test. Dialogue
 * builds the two-line English/Spanish box that several sequences drive. Progress is read back from
 * PlayerPrefs chapter keys and the active scene name, and music choices from the manager's three
 * clips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Map1;

public class CampaignTests : GameTest
{
    /// <summary>A campaign map: Map1's objects with the CampaignManager in place of the survival spawner.</summary>
    static CampaignManager Campaign(string next, int total)
    {
        // The survival spawner is disabled and its Enemies array reused as EnemyTypes. `total` is
        // the number of kills that wins and `next` is the scene loaded afterwards. Of the three
        // blank music clips, index 1 is expected after a loss, 2 after the Map4 intro, and 0 after
        // the other intros.
        SceneManager.LoadScene("Map1");
        map.GameManager.GetComponent<SurvivalModeGM>().enabled = false;
        CampaignManager c = Set(map.GameManager.AddComponent<CampaignManager>(), new
        {
            EnemyTypes = map.GameManager.GetComponent<SurvivalModeGM>().Enemies, totalEnemies = total, NextSceneName = next,
            YouWinUI = Inactive("YouWin"), GameOverUI = Inactive("YouLose"), PkeyGO = Inactive("PressKeyLose"), PkeyYW = Inactive("PressKeyWin"),
            blackscreen_Ending_Animator = Make("BlackScreen").AddComponent<Animator>(), clip = Blanks<AudioClip>("Music", 3)
        });
        Tick();
        return c;
    }

    /// <summary>
    /// Deals 100 to at most `count` tagged enemies. The post-decrement fails the test once `count`
    /// reaches 0, so with count 3 and five enemies only the first three are hit.
    /// </summary>
    static void KillAll(int count)
    {
        foreach (GameObject orc in GameObject.FindGameObjectsWithTag("Enemy"))
            if (count-- > 0) orc.GetComponent<EnemyHP>().TakeDamage(100);
    }

    [Fact]
    public void KillingAllTheMapsEnemiesWinsSavesTheChapterAndAKeyGoesToTheNextScene()
    {
        CampaignManager c = Campaign("Map2Campaign", 2);
        // With Ice_Orcs on, each spawned orc gets a green or blue skin, and nine seconds are
        // enough for both to spawn.
        c.Ice_Orcs = true;
        Assert.True(map.php.CampaignMode);
        Tick(9);
        Assert.Equal(2, map.gm.EnemiesSpawned);
        foreach (GameObject orc in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            int ice = map.gm.stat.m_gameKilledIceOrcs;
            string skin = orc.GetComponent<MaterialRandomizer>().MatName;
            Assert.Contains(skin, new[] { "GreenSkin", "BlueSkin" });
            orc.GetComponent<EnemyHP>().TakeDamage(100);
            // Killing a blue-skinned orc raises the ice-orc stat by one; a green one leaves it
            // unchanged.
            Assert.Equal(ice + (skin == "BlueSkin" ? 1 : 0), map.gm.stat.m_gameKilledIceOrcs);
        }
        Assert.Equal(2, c.Killed_Enemies);
        // About five seconds after the last kill, the win UI shows, the HUD hides, the player's
        // rigidbody goes kinematic and Chapter2 is saved as 1.
        Tick(5.05f);
        Assert.True(c.YouWinUI.activeSelf && !map.HUD.activeSelf && map.php.rb.isKinematic);
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter2"));
        // Three more seconds bring up the key prompt. Space starts the black-screen fade, and
        // about three seconds later the next scene is active.
        Tick(3);
        Assert.True(c.PkeyYW.activeSelf);
        Key("Space");
        Assert.True(c.blackscreen_Ending_Animator.GetBool("Fade"));
        Tick(3.05f);
        Assert.Equal("Map2Campaign", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SpawningStopsAtTheCapOnTheMapAndTheBossesDeathWins()
    {
        CampaignManager c = Campaign("Map9Campaign", 10);
        // Ten kills are needed but at most two enemies may be on the map, so after nine seconds
        // exactly two have spawned.
        c.Max_Enemies_On_Map = 2;
        c.Cinematic_Ending = Inactive("Ending");
        Tick(9);
        Assert.Equal(2, map.gm.EnemiesSpawned);
        // In boss mode, killing the assigned boss ends the map. After about eight seconds and a
        // key press, the cinematic ending shows instead of the win UI.
        c.BossMode = true;
        c.BossHP = GameObject.FindWithTag("Enemy").GetComponent<EnemyHP>();
        c.BossHP.TakeDamage(100);
        Tick(8.05f);
        Key("Space");
        Assert.True(c.Cinematic_Ending.activeSelf && !c.YouWinUI.activeSelf);
    }

    [Fact]
    public void DeathLosesAndAKeyRestartsTheMap()
    {
        CampaignManager c = Campaign("Map2Campaign", 2);
        // 100 damage kills the player. The lose UI shows, the death animation plays, the HUD hides
        // and the second clip plays.
        map.php.TakeDamage(100);
        Tick();
        Assert.True(c.GameOverUI.activeSelf && !map.php.alive && map.php.anim.GetBool("die") && !map.HUD.activeSelf);
        Assert.True(c.a.isPlaying && c.a.clip == c.clip[1]);
        KeyRestartsAfter(c.PkeyGO);
    }

    [Fact]
    public void HalfwayThroughMap3TheKnightsEventStopsTheEnemiesAndItsEndResumesThem()
    {
        CampaignManager c = Campaign("Map4Campaign", 4);
        // The Map3 cinematic stays inactive until the campaign, which holds a reference to it,
        // raises it.
        GameObject cinematic = Inactive("Map3Cinematic");
        GameObject cam = Make("CinematicCamera", cinematic);
        ShakeScriptFallingKnight shake = cam.AddComponent<ShakeScriptFallingKnight>();
        Map3KnightJump jump = Set(cinematic.AddComponent<Map3KnightJump>(), new
        {
            c = cam.AddComponent<Camera>(), a = cam.AddComponent<AudioListener>(), PlayerStandPoint = Make("StandPoint"), CinematicObject = Make("KnightModel", cinematic),
            Flames = Inactive("Flames"), VarGlar = Inactive("Varglar"), campaign = c, dust = cam.AddComponent<ParticleSystem>(), wind = cam.AddComponent<ParticleSystem>(), e = new EnemyHP[0]
        });
        c.Map3Cinematic = cinematic;
        Tick(9);
        // Three kills leave no tagged enemy, and the cinematic and its flames come up. A frame
        // later cinematic mode is on and the cinematic camera is enabled.
        KillAll(3);
        Tick();
        Assert.Null(GameObject.FindWithTag("Enemy"));
        Assert.True(cinematic.activeSelf && jump.Flames.activeSelf);
        Tick();
        Assert.True(map.gm.CinematicMode && jump.c.enabled);
        // ShakeCam moves the cinematic camera off its local origin within one frame.
        jump.ShakeCam();
        Tick();
        Assert.NotEqual(0f, cam.transform.localPosition.magnitude);
        jump.PlayDust();
        // DisableCinamatic leaves cinematic mode, hides the knight model, shows Varglar and lets
        // enemies back onto the map.
        jump.DisableCinamatic();
        Assert.False(map.gm.CinematicMode || jump.CinematicObject.activeSelf);
        Assert.True(jump.VarGlar.activeSelf && GameObject.FindWithTag("Enemy") != null);
    }

    static DialogueDisplay Dialogue(bool onEnable)
    {
        // Two lines of English and Spanish text typed at 0.1 s per letter. `onEnable` decides
        // whether the dialogue starts by itself.
        GameObject box = Make("Dialogue");
        return Set(box.AddComponent<DialogueDisplay>(), new
        {
            WordsInContainer = box.AddComponent<Text>(), Seconds_Between_letter = 0.1f, EnglishText = new[] { "Hi", "Go" }, SpanishText = new[] { "Hola", "Ve" },
            WordsContainer = box, DisplayDialogueOnEnable = onEnable
        });
    }

    [Fact]
    public void TheLinesTypeOutLetterByLetterInTheChosenLanguageOneAfterAnother()
    {
        // Language 1 selects the Spanish lines.
        PlayerPrefs.SetInt("Language", 1);
        DialogueDisplay d = Dialogue(true);
        Tick();
        // Events[0] is set as soon as the dialogue starts, and Events[1] only by its end.
        Assert.True(d.Events[0] && !d.Events[1]);
        // Only text that differs from the last recorded value is added. So "Hola" grows one letter
        // per step, the box empties between lines, and "Ve" is the last value.
        var shown = new List<string> { "" };
        while (!d.dialogueOver)
        {
            Tick();
            if (shown[shown.Count - 1] != d.WordsInContainer.text) shown.Add(d.WordsInContainer.text);
        }
        Assert.Equal(new[] { "", "H", "Ho", "Hol", "Hola", "", "V", "Ve" }, shown);
        Assert.True(d.Events[1]);
        // With DisplayDialogueOnEnable set, the box still shows six seconds after the end.
        Tick(6);
        Assert.True(d.WordsContainer.activeSelf);
    }

    [Fact]
    public void ADialogueNotShownOnEnableWaitsForItsEventAndHidesAfterwards()
    {
        DialogueDisplay d = Dialogue(false);
        // Without onEnable, nothing is typed in the first second; PickLanguage starts the lines.
        Tick(1);
        Assert.Equal("", d.WordsInContainer.text);
        d.PickLanguage();
        // 7.5 s covers both lines, ending on the English "Go". The box hides within five more
        // seconds.
        Tick(7.5f);
        Assert.True(d.dialogueOver && d.WordsContainer.activeSelf);
        Assert.Equal("Go", d.WordsInContainer.text);
        Tick(5);
        Assert.False(d.WordsContainer.activeSelf);
    }

    [Fact]
    public void TheIntroPlaysItsDialogueResumesTheSpiritAndLoadsTheFirstChapter()
    {
        DialogueDisplay d = Dialogue(true);
        // The dialogue object starts inactive so the intro is the one to show it.
        d.gameObject.SetActive(false);
        CampaignIntroManager intro = Set(Make("GameManager", tag: "GameManager").AddComponent<CampaignIntroManager>(), new
        {
            SpiritAnim = Make("Spirit").AddComponent<Animator>(), CameraAnim = Make("Camera").AddComponent<Animator>(), BlackPanel = Make("Panel").AddComponent<Animator>(),
            TextContainer = d.gameObject
        });
        // The camera animator is disabled here so the test can see StartCameraMovement turn it on.
        intro.CameraAnim.enabled = false;
        AnimationMediator events = Make("Timeline").AddComponent<AnimationMediator>();
        Tick();
        // At start, the intro disables the spirit's animator.
        Assert.False(intro.SpiritAnim.enabled);
        // AnimationMediator relays these timeline event names. Afterwards both animators are on,
        // the text shows, and the spirit and black panel are paused at speed 0.
        foreach (string e in new[] { "StartSpiritSequence", "StartCameraMovement", "PauseSpirit", "PausePanel", "StartTextSequence" }) events.SendMessage(e);
        Assert.True(intro.SpiritAnim.enabled && intro.CameraAnim.enabled && d.gameObject.activeSelf);
        Assert.Equal((0f, 0f), (intro.SpiritAnim.speed, intro.BlackPanel.speed));
        // Within eight seconds the dialogue ends: the text hides and the spirit resumes at speed
        // 1.
        Tick(8);
        Assert.False(d.gameObject.activeSelf);
        Assert.Equal(1f, intro.SpiritAnim.speed);
        // LoadMap loads Map1Campaign.
        events.SendMessage("LoadMap");
        Assert.Equal("Map1Campaign", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AChapterIntroHoldsTheSpawnsUntilItsDialogueAndEnd()
    {
        CampaignManager c = Campaign("Map5Campaign", 2);
        DialogueDisplay d = Dialogue(true);
        d.gameObject.SetActive(false);
        Map4Intro intro = Set(Make("Intro").AddComponent<Map4Intro>(), new
        {
            KAnim = Make("Knight").AddComponent<Animator>(), Cinematic = Make("Timeline").AddComponent<Animator>(), PlayerStandPoint = Make("StandPoint", x: 3),
            DialogueContainer = d.gameObject, d, Varglar = Inactive("Varglar")
        });
        // While the intro runs, cinematic mode is on and the campaign may not spawn.
        Tick();
        Assert.True(map.gm.CinematicMode && !c.CanSpawnEnemies);
        // PauseAnim stops the timeline and shows the dialogue. Once the dialogue finishes, the
        // timeline resumes at speed 1 and the knight runs, still with nothing spawned.
        intro.PauseAnim();
        Assert.True(d.gameObject.activeSelf && intro.Cinematic.speed == 0);
        Tick(8);
        Assert.True(intro.KAnim.GetBool("Run") && intro.Cinematic.speed == 1);
        Assert.Equal(0, map.gm.EnemiesSpawned);
        // SelfDisable reopens spawning, shows Varglar, hides the intro, leaves cinematic mode and
        // switches to the third clip. A spawn follows within 2.1 s.
        intro.SendMessage("SelfDisable");
        Assert.True(c.CanSpawnEnemies && intro.Varglar.activeSelf && !intro.gameObject.activeSelf && !map.gm.CinematicMode);
        Assert.Equal(c.clip[2], c.a.clip);
        Tick(2.1f);
        Assert.NotEqual(0, map.gm.EnemiesSpawned);
    }

    [Fact]
    public void EffectsSlowParticlesRaiseDustDisableOnTheirEventAndTurnOnTheDepthTexture()
    {
        // All the effect components share one object, so a single particle system and camera serve
        // every check.
        GameObject go = Make("Effects");
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleSpeed>().ps = ps;
        go.AddComponent<DustStep>().Dust = ps;
        Camera cam = go.AddComponent<Camera>();
        go.AddComponent<StylizedWaterShader.EnableDepthBuffer>();
        go.AddComponent<SelfDisable>();
        Tick();
        // ParticleSpeed sets simulation speed 0.3, and EnableDepthBuffer gives the camera a depth
        // texture.
        Assert.Equal(0.3f, ps.main.simulationSpeed);
        Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
        // PlayDust and disableObject are the messages DustStep and SelfDisable answer.
        go.SendMessage("PlayDust");
        Assert.True(ps.isPlaying);
        go.SendMessage("disableObject");
        Assert.False(go.activeSelf);
    }

    static Animator Anim(string name) => Make(name).AddComponent<Animator>();

    [Fact]
    public void EndingCinematicsSaveTheirChapterAndLoadTheNextSceneOrTheMenu()
    {
        // Each entry pairs the PlayerPrefs key the ending should save and the scene it should load
        // with a builder. The builder wires the ending's fields and returns the method that
        // finishes it.
        var endings = new (string chapter, string scene, Func<CampaignManager, DialogueDisplay, Action> build)[]
        {
            ("Chapter4", "Map2Campaign", (c, d) => Set(Make("Map3Ending").AddComponent<Map3EndingScript>(), new
            {
                cam = Make("Cam").AddComponent<Camera>(), a = Make("Ears").AddComponent<AudioListener>(), PlayerStandPoint = Make("Point"), anim = Anim("Timeline"),
                knight = Anim("Knight"), ds = Set(d, new { EnglishText = new[] { "a", "b", "c", "d", "e" } }), c, Varglar = Make("Varglar"), ai = map.GameManager.AddComponent<AllyAIManager>()
            }).NextScene),
            ("Chapter6", "Map2Campaign", (c, d) =>
            {
                // EndingScript's LightOn sets the fog end to 55 and raises it to 70 within 1.5 s.
                EndingScript ending = Set(Make("Ending").AddComponent<EndingScript>(), new
                {
                    Cinematic = Anim("Timeline"), PlayerStandPoint = Make("Point"), DialogueContainer = d.gameObject, d
                });
                ending.SendMessage("LightOn");
                Assert.Equal(55f, RenderSettings.fogEndDistance);
                Tick(1.5f);
                Assert.Equal(70f, RenderSettings.fogEndDistance);
                return ending.EndCinematic;
            }),
            ("Chapter3", "Map2Campaign", (c, d) =>
            {
                GameObject go = Make("EndingCinematic");
                // The ending cinematic's child camera gets an audio listener.
                Make("Cam", go).AddComponent<Camera>().gameObject.AddComponent<AudioListener>();
                return Set(go.AddComponent<EndingCinematic>(), new { ps = Effect(), DialogueContainer = d.gameObject, anim = Anim("Timeline"), d, c, PlayerPoint = Make("Point").transform }).LoadNextMap;
            }),
            ("None", "MainMenu", (c, d) => Set(Make("FinalEnding").AddComponent<FinalEndingScript>(), new
            {
                PlayerStandPoint = Make("Point"), d, cinematic = Anim("Timeline"), DialogueCont = d.gameObject, c
            }).BackToMenu),
        };
        // Each ending runs on a freshly loaded campaign map with one enemy to kill and shows
        // cinematic mode after one frame.
        foreach (var (chapter, scene, build) in endings)
        {
            CampaignManager c = Campaign("Map2Campaign", 1);
            Action end = build(c, Dialogue(true));
            Tick();
            Assert.True(map.gm.CinematicMode);
            // Calling the finishing method saves the chapter as 1 and loads the scene. The final
            // ending saves no chapter, so the "None" key reads 0, and it returns to MainMenu.
            end();
            Assert.Equal((chapter == "None" ? 0 : 1, scene), (PlayerPrefs.GetInt(chapter), SceneManager.GetActiveScene().name));
        }
    }

    [Fact]
    public void ChapterIntrosBringInTheBossOrTheAlliesWhenTheyEnd()
    {
        // Each intro has a field for what it brings in: BossGolem, FinalBoss or Varglar.
        var intros = new Func<DialogueDisplay, MonoBehaviour>[]
        {
            d => Set(Make("Map7Intro").AddComponent<Map7Intro>(), new
            {
                KAnim = Anim("Knight"), Cinematic = Anim("Timeline"), DruidAnim = Anim("Druid"), PlayerStandPoint = Make("Point"), DialogueContainer = d.gameObject, d,
                flames = new[] { Effect() }, Golem = Anim("Golem"), Poof = Effect(), BossGolem = Inactive("Golem"), BossGolemCanvas = Inactive("Bar"), Fire = Inactive("Fire")
            }),
            d => Set(Make("Map9Intro").AddComponent<Map9Intro>(), new
            {
                PlayerStandPoint = Make("Point"), d, cinematic = Anim("Timeline"), DialogueCont = d.gameObject, FinalBoss = Inactive("FINAL_BOSS"), FinalBossCanvas = Inactive("Bar")
            }),
            d => Set(Make("Map6Intro").AddComponent<Map6Intro>(), new
            {
                KAnim = Anim("Knight"), Cinematic = Anim("Timeline"), PlayerStandPoint = Make("Point"), DialogueContainer = d.gameObject, d, Varglar = Inactive("Varglar")
            }),
        };
        foreach (var build in intros)
        {
            // Every intro runs on a freshly loaded campaign map.
            CampaignManager c = Campaign("Map2Campaign", 1);
            MonoBehaviour intro = build(Dialogue(true));
            Tick();
            Assert.True(map.gm.CinematicMode);
            intro.SendMessage("SelfDisable");
            // Reflection takes the first public field with one of the three names; First throws if
            // an intro has none.
            var arrival = (GameObject)intro.GetType().GetFields().First(f => f.Name is "BossGolem" or "FinalBoss" or "Varglar").GetValue(intro);
            // After SelfDisable that object is active, the intro is hidden, cinematic mode is off
            // and the first clip is back.
            Assert.True(arrival.activeSelf && !intro.gameObject.activeSelf && !map.gm.CinematicMode);
            Assert.Equal(c.clip[0], c.a.clip);
        }
    }
}
