// Does Unity's part of loading the game's scene: every object, prefab and setting the scripts need,
// with blank placeholders named after ResourceClass's fields for the art and sound.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene in a fixed order: prefabs kept out of the scene for scripts to copy, the
/// camera, a ResourceClass filled by reflection, the game's controller scripts, and an inactive
/// explosion demo. Objects made with new GameObject join the scene at once, and each behaviour
/// added to them wakes as it is added. Engine.Prefab objects run nothing until Instantiate copies
/// them.
/// </summary>
public static class Scene
{
    /// <summary>Empties the engine and builds the scene afresh. The game's statics keep their values, as in Unity.</summary>
    public static void Load()
    {
        Engine.Reset();

        GameObject explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<KillExplosion>();
        Lit(explosion);

        GameObject planet = Place(Engine.Prefab("Planet"), "planet", Vector3.zero);
        planet.AddComponent<Planet>();
        Solid(planet, 20);
        // The collider radius is multiplied by scale.x, so 20 × 0.05 gives a world radius of 1.
        planet.transform.localScale = Vector3.one * 0.05f;

        GameObject home = Place(Engine.Prefab("Home"), "home", Vector3.zero);
        home.AddComponent<HomePagePlanet>();
        SpinFree spin = home.AddComponent<SpinFree>();
        spin.spin = true;
        spin.speed = 10;
        home.AddComponent<Renderer>();
        home.transform.localScale = Vector3.one * 0.05f;

        GameObject shield = Place(Engine.Prefab("Shield"), "shield", Vector3.zero);
        shield.AddComponent<Shield>();
        Solid(shield, 2.5f);

        GameObject[] asteroids = Enumerable.Range(0, 8).Select(i =>
        {
            GameObject asteroid = Place(Engine.Prefab("Asteroid" + i), "dot", Vector3.zero);
            asteroid.AddComponent<DotLogic>().explode = explosion;
            Solid(asteroid, 0.5f);
            return asteroid;
        }).ToArray();

        // Looking straight down from 20 units up, orthographicSize 6 over the 800-point screen
        // height gives 2 × 6 / 800 = 0.015 world units per GUI point.
        GameObject camera = Place(new GameObject("Main Camera"), "MainCamera", new Vector3(0, 20, 0));
        camera.AddComponent<Camera>().orthographicSize = 6;

        GameObject resourceHolder = new GameObject("Resources");
        ResourceClass resources = resourceHolder.AddComponent<ResourceClass>();
        // Each public Texture, Font or AudioClip field gets a blank object named after the field,
        // so sounds print under field names; the other fields are set below.
        foreach (FieldInfo f in typeof(ResourceClass).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Font) || f.FieldType == typeof(AudioClip))
            {
                f.SetValue(resources, Activator.CreateInstance(f.FieldType, f.Name));
            }
        }
        resources.source = resourceHolder.AddComponent<AudioSource>();
        resources.homePlanet = home;
        resources.shield = shield;
        resources.explode = explosion;

        // This object is already in the scene, so each AddComponent below runs that script's Awake
        // and OnEnable, if it has them, at once and in this order; Start waits for the first
        // frame.
        GameObject game = new GameObject("Game");
        game.AddComponent<GameManager>();
        game.AddComponent<BackUI>();
        game.AddComponent<StartNewGame>().planet = planet;
        game.AddComponent<DotGenerator>().asteroids = asteroids;
        game.AddComponent<UtilityMethods>();

        new GameObject("Console").AddComponent<DebugStuff.ConsoleToGUI>();

        // The home prefab itself never runs; this clone is its copy in the scene.
        UnityEngine.Object.Instantiate(home);

        ExplosionControl demo = new GameObject("Explosion demo").AddComponent<ExplosionControl>();
        demo.explosion1 = Blast("explosion1", new Vector3(30, 0, -1));
        // Both blasts lie √5 ≈ 2.24 units from the walls at (32, 0, 0), inside their radius of 5.
        demo.explosion2 = Blast("explosion2", new Vector3(30, 0, 1));
        demo.wall1 = Place(new GameObject("wall1"), "Untagged", new Vector3(32, 0, 0));
        demo.wall1.AddComponent<Renderer>();
        demo.wall2 = Place(new GameObject("wall2"), "CanDestroy", new Vector3(32, 0, 0));
        demo.wall2.SetActive(false);
        Solid(demo.wall2, 1);
    }

    static GameObject Place(GameObject o, string tag, Vector3 position)
    {
        o.tag = tag;
        o.transform.position = position;
        return o;
    }

    /// <summary>A SphereCollider of the given radius and a Renderer.</summary>
    static void Solid(GameObject o, float radius)
    {
        o.AddComponent<SphereCollider>().radius = radius;
        o.AddComponent<Renderer>();
    }

    /// <summary>A light_control with a Light of its own.</summary>
    static void Lit(GameObject o)
    {
        light_control control = o.AddComponent<light_control>();
        control.Light = o.AddComponent<Light>();
    }

    static GameObject Blast(string name, Vector3 position)
    {
        GameObject o = Place(new GameObject(name), "Untagged", position);
        // Deactivating before adding components keeps AddComponent from waking them; Awake,
        // OnEnable and Start come only when SetActive(true) is called.
        o.SetActive(false);
        PhysicalExplosion blast = o.AddComponent<PhysicalExplosion>();
        blast.Radius = 5;
        blast.Force = 50;
        Lit(o);
        return o;
    }
}
