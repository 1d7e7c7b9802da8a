using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;
using static Map1;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty scene; "Map1" is built by the example's builder, as the game joins it.</summary>
public abstract class GameTest
{
    /// <summary>
    /// Rebuilt on every load of "Map1" and set to null for any other scene, so a test must not keep
    /// it across a reload.
    /// </summary>
    protected static Map1 map;

    static GameTest()
    {
        // A static constructor runs once, so the hook is added only once; adding it per test would
        // stack handlers.
        SceneManager.sceneLoaded += (scene, mode) => map = scene.name == "Map1" ? Build() : null;
    }

    /// <summary>
    /// Tests share one process and its global state, which is why parallel runs are off and every
    /// setting is reset here.
    /// </summary>
    protected GameTest()
    {
        Time.timeScale = 1;
        Application.quitRequested = false;
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(1920, 1080, true);
        SceneManager.LoadScene("Test");
    }

    protected static void Tick(float seconds = 0.05f)
    {
        // Time advances in fixed 0.05 s frames, rounded up to whole frames, so Tick(3) is 60
        // frames. The 0.001 margin stops float drift in t from adding a 61st frame.
        for (float t = 0; t < seconds - 0.001f; t += 0.05f) Engine.Tick(0.05f);
    }

    protected static void Key(string key)
    {
        // The key is down for one frame and up for the next, so it reads as a single press.
        Input.Press(key);
        Tick();
        Input.Release(key);
        Tick();
    }

    /// <summary>A key does nothing until the prompt shows 3 s later; then it reloads the map.</summary>
    protected static void KeyRestartsAfter(GameObject prompt)
    {
        Map1 before = map;
        Key("Space");
        // The first press comes before the prompt shows, so the map must not have been rebuilt.
        Assert.Same(before, map);
        Tick(3);
        Assert.True(prompt.activeSelf);
        Key("Space");
        Assert.NotSame(before, map);
    }

    protected static Map1 Survival()
    {
        SceneManager.LoadScene("Map1");
        Tick();
        return map;
    }

    protected static GameObject Orc(float z = 1.5f, float x = 0)
    {
        GameObject orc = Object.Instantiate(map.GameManager.GetComponent<SurvivalModeGM>().Enemies[0], new Vector3(x, 0, z), Quaternion.identity);
        Tick();
        return orc;
    }

    /// <summary>An enemy of the given type with what EnemyHP needs; Start comes with the next frame.</summary>
    protected static EnemyHP Enemy(string name, EnemyType type, int hp, float z = 1)
    {
        GameObject go = Make(name, tag: "Enemy", z: z);
        go.AddComponent<Collider>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        EnemyHP e = go.AddComponent<EnemyHP>();
        e.HP = hp;
        e.MyType = type;
        e.hitvfx = go.AddComponent<ParticleSystem>();
        return e;
    }

    protected static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Make(name);
        foreach (Type type in components) go.AddComponent(type);
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>Sets public fields by name, as the scene does.</summary>
    protected static T Set<T>(T target, object fields)
    {
        // Every property name must be a public field of the target; otherwise GetField returns
        // null and SetValue throws.
        foreach (var p in fields.GetType().GetProperties()) target.GetType().GetField(p.Name).SetValue(target, p.GetValue(fields));
        return target;
    }

    protected static ParticleSystem Effect() => Make("Effect").AddComponent<ParticleSystem>();

    protected static Collider PlayerCollider => map.Player.GetComponent<Collider>();
}
