using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, made in code as the engine's loader makes them from scene files: 0 is the title,
/// 1 the level. Saved fields are set by name, as a scene file sets them. The camera looks straight down
/// on 800 x 600 pixels: pixel (x, y) shows the ground at world (x / 20 - 20, 0, y / 20 - 15).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Spawn points cast with the mask 1 &lt;&lt; 8 = 256, so their rays hit only the Ground box.
    /// </summary>
    public const int GROUND_LAYER = 8;

    public static void Register()
    {
        SceneManager.SetBuildScenes(Title, Level);
    }

    static void Title()
    {
        AddCamera();
        new GameObject("TitleScreen").AddComponent<TitleScreenManager>();
    }

    /// <summary>
    /// The sea lies below z = 5 and the shore above it. Two spawn points in the sea; on the shore two
    /// linked power plants, the objective, and a city that burns and whose blast reaches the near plant.
    /// </summary>
    static void Level()
    {
        AddCamera();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // Covers the whole view, x -20..20 and z -15..15.
        AddBox("Ground", new Vector3(0, -1, 0), new Vector3(40, 1, 30)).gameObject.layer = GROUND_LAYER;
        AddBox("Shore", new Vector3(0, 0, 10), new Vector3(40, 1, 10)).tag = "Shore";
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        // Private saved fields are set by name. A misspelt name makes Set walk past object and
        // throw NullReferenceException.
        Set(gameManager, "waves", 3);
        Set(gameManager, "objectiveType", Obstacle.Type.PowerPlant);
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("QuitHandler").AddComponent<QuitHandler>();
        AddMainUI();

        var segment = new GameObject("WaveSegment") { isPrefab = true };
        segment.AddComponent<WaveSegment>();
        var segmentCollider = segment.AddComponent<BoxCollider>();
        segmentCollider.isTrigger = true;
        // A trigger, because Physics.Simulate reports only pairs where at least one collider is a
        // trigger.
        segmentCollider.size = new Vector3(1, 1, .5f);

        var wave = new GameObject("Wave") { isPrefab = true };
        Set(wave.AddComponent<Wave>(), "waveSegmentPrefab", segment.GetComponent<WaveSegment>());
        var waveMesh = wave.AddComponent<WaveMeshGenerator>();
        waveMesh.materialPrefab = new Material("Water");
        waveMesh.doUvscroll = true;
        waveMesh.uvScrollSpeed = new Vector2(.5f, 0);

        var spawnPoints = new GameObject("WaveSpawnPoints").AddComponent<WaveSpawnPointsManager>();
        // Both points lie at z = -10, in the sea below z = 5.
        Set(spawnPoints, "waveSpawnPoints", new[] { AddSpawnPoint("SpawnPointLeft", new Vector3(-8, 0, -10), wave), AddSpawnPoint("SpawnPointRight", new Vector3(8, 0, -10), wave) });
        Set(spawnPoints, "inputHitMask", (LayerMask)(1 << GROUND_LAYER));

        var plantA = AddObstacle("PowerPlantA", new Vector3(-5, 0, 7), Obstacle.Type.PowerPlant, 50);
        var plantB = AddObstacle("PowerPlantB", new Vector3(5, 0, 10), Obstacle.Type.PowerPlant, 50);
        // Linked both ways, so each plant knows the other.
        plantA.nextObstacle = plantB;
        plantB.previousObstacle = plantA;
        // A plant's blast of 100 is more than the other plant's health of 50.
        plantA.explosion.damage = plantB.explosion.damage = 100;

        // The centre of PowerPlantB is sqrt(6² + 3²) ≈ 6.7 away, inside the radius of 7.
        // PowerPlantA is 16 away, outside it.
        var city = AddObstacle("City", new Vector3(11, 0, 7), Obstacle.Type.City, 100);
        city.fire.enabled = true;
        city.fire.damage = 5;
        city.fire.interval = .5f;
        city.explosion.applyRadialDamage = true;
        city.explosion.damageRadius = 7;

        var grid = new GameObject("Grid").AddComponent<VectorDrawGrid>();
        var corners = new Transform[4];
        for (int i = 0; i < corners.Length; i++)
        {
            corners[i] = new GameObject("Grid Corner " + i).transform;
            // i % 2 gives x 0 or 20 and i / 2 gives z 0 or 15: (0,0,0), (20,0,0), (0,0,15),
            // (20,0,15).
            corners[i].position = new Vector3(i % 2 * 20, 0, i / 2 * 15);
        }
        grid.transform_X_A = corners[0];
        grid.transform_X_B = corners[1];
        grid.transform_Y_A = corners[2];
        grid.transform_Y_B = corners[3];
    }

    static void AddCamera()
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera sits 20 above the ground and turns 90° about x to look straight down.
        camera.transform.position = new Vector3(0, 20, 0);
        camera.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        // Half the view height: 30 units over 600 pixels is 20 pixels a unit, and 800 pixels is 40
        // units wide. Pixel (500, 500) shows world (5, 0, 10).
        camera.orthographicSize = 15;
    }

    static BoxCollider AddBox(string name, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = position;
        box.size = size;
        return box;
    }

    static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        // A child is named after its parent, e.g. "HUD score". This is the name Program prints
        // before a HUD text.
        var child = new GameObject(parent.name + " " + name).AddComponent<T>();
        child.transform.position = parent.transform.position;
        // Set after the position; since the parent setter keeps world position, the child stays on
        // its parent.
        child.transform.parent = parent.transform;
        return child;
    }

    static void AddMainUI()
    {
        var ui = new GameObject("HUD");
        var mainUI = ui.AddComponent<MainUI>();
        // These must match MainUI's field names.
        foreach (var text in new[] { "waves", "score", "objectiveType", "objectiveValue", "winLooseText" })
            Set(mainUI, text, AddChild<Text>(ui, text));
        Set(mainUI, "objectiveIcon", AddChild<Image>(ui, "objectiveIcon"));
        Set(mainUI, "objectiveIcons", new[] { new MainUI.ObjectiveIcon { objective = Obstacle.Type.PowerPlant, icon = new Sprite { name = "PowerPlantIcon" } } });
        Set(mainUI, "levelSelector", AddChild<Dropdown>(ui, "levelSelector"));
    }

    static WaveSpawnPoint AddSpawnPoint(string name, Vector3 position, GameObject wavePrefab)
    {
        var point = new GameObject(name);
        point.transform.position = position;
        var aim = AddChild<Image>(point, "Aim");
        aim.transform.localEulerAngles = new Vector3(90, 0, 0);
        var spawnPoint = point.AddComponent<WaveSpawnPoint>();
        Set(spawnPoint, "wavePrefab", wavePrefab.GetComponent<Wave>());
        Set(spawnPoint, "visualElements", new Renderer[] { AddChild<MeshRenderer>(point, "Model") });
        Set(spawnPoint, "unselectedMaterial", new Material("Unselected"));
        Set(spawnPoint, "selectedMaterial", new Material("Selected"));
        Set(spawnPoint, "radialAimImage", aim);
        return spawnPoint;
    }

    static Obstacle AddObstacle(string name, Vector3 position, Obstacle.Type type, int health)
    {
        var box = AddBox(name, position, new Vector3(2, 2, 2));
        box.tag = "Obstacle";
        box.gameObject.AddComponent<MeshRenderer>();
        var obstacle = box.gameObject.AddComponent<Obstacle>();
        obstacle.type = obstacle.objectiveType = type;
        obstacle.health = health;
        obstacle.explosion.enabled = true;
        return obstacle;
    }

    /// <summary>Sets a saved field by name, on the class or a base class, whatever its access.</summary>
    public static void Set(object target, string field, object value)
    {
        var type = target.GetType();
        // GetField does not return private fields of a base class, so each base is tried in turn.
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
            type = type.BaseType;
        type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
