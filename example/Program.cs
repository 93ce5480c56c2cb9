using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

// The host's part: plays the intro scene from standard input, one step a line.
public static class Program
{
    public static void Main()
    {
        IntroScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(IntroScene.Status());
        }
    }

    // "Jump", "Action" or "Horizontal=1 2": buttons are pressed on the first frame, axes held through
    // the step, and a number is how many seconds it lasts (one frame when none is given).
    public static void Play(string line)
    {
        var seconds = Time.deltaTime;
        var axes = new List<string>();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = word.Split('=');
            if (parts.Length == 2)
            {
                Input.SetAxis(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
                axes.Add(parts[0]);
            }
            else if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Input.Press(word);
                seconds = Time.deltaTime;
            }
        }
        Engine.Run(seconds);
        axes.ForEach(axis => Input.SetAxis(axis, 0));
    }
}

// The intro scene, built on each load. The truck drives right from x -10 and drops the box near -7;
// the checkpoint and the tutorial lie to the left, the pit and the wall to the right.
public static class IntroScene
{
    public const string Name = "scene_intro";
    public const int GroundLayer = 8, WallLayer = 9;
    public static GameObject PlayerPrefab;
    public static MainCameraController Camera;
    public static SoundController Sound;
    public static TruckController Truck;
    public static IntroSceneController Intro;
    public static Checkpoint Checkpoint;
    public static ButterflyController Butterfly;
    public static TutorialController Tutorial;

    public static void Load()
    {
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(Name);
        Engine.Step();
    }

    public static string Status()
    {
        var player = PlayerController.Instance;
        var text = $"t={Time.time:0.00} {SceneManager.GetActiveScene().name} truck={(Truck == null ? "gone" : Truck.transform.position.x.ToString("0.00"))} punches={Intro.PetBox.Punches}";
        text += player == null || !player.gameObject.activeInHierarchy ? " no player" : $" player={player.transform.position} {(player.Right ? "right" : "left")} {player.Body.state.GetCurrent(0)?.Animation.Name}";
        if (Camera != null)
            text += $" camera={Camera.transform.position} size={Camera.GetComponent<UnityEngine.Camera>().orthographicSize:0.00} sound={Sound.EffectsSource.LastClip?.name ?? "-"}";
        return text + " save=" + (PlayerPrefs.HasKey("checkpoint") ? PlayerPrefs.GetInt("checkpoint") + "@" + PlayerPrefs.GetString("checkpoint_scene") : "none");
    }

    static void Build(Scene scene)
    {
        if (scene.name != Name)
            return;
        PlayerPrefab ??= BuildPlayer();

        var ground = Make("Ground", 0, -2);
        ground.layer = GroundLayer;
        Box(ground, 60, 2, false);
        var wall = Make("Wall", 6, 1);
        wall.layer = WallLayer;
        Box(wall, 1, 4, false);
        Box(Make("Pit", 3, -1), 1, 0.8f).gameObject.AddComponent<KillController>();

        var camera = Make("Main Camera", -10, 1, z: -10);
        camera.tag = "MainCamera";
        camera.AddComponent<UnityEngine.Camera>();
        Camera = camera.AddComponent<MainCameraController>();
        Camera.MinPosition = new Vector2(-24, 0);
        Camera.MaxPosition = new Vector2(6, 5);

        var sound = Make("Sound", 0, 0);
        Sound = sound.AddComponent<SoundController>();
        Sound.EffectsSource = sound.AddComponent<AudioSource>();
        Sound.MusicSource = sound.AddComponent<AudioSource>();
        Sound.Effects = new[] { "bump", "box_punch", "box_break", "pee", "bridge_break" }
            .Select(name => new SoundEffect { Name = name, Volume = 0.8f, Clip = new AudioClip { name = name } }).ToArray();

        var transition = Make("Transition", 0, 0).AddComponent<SceneTransitionController>();
        transition.Fade = transition.gameObject.AddComponent<SpriteRenderer>();
        transition.Fade.color = new Color(0, 0, 0, 0);

        var truck = Make("Truck", -10, -1);
        truck.tag = "Player";
        Box(truck, 3, 1, false).offset = new Vector2(0, 1.5f);
        Truck = truck.AddComponent<TruckController>();
        Truck.Body = Make("Body", 0, 0.2f, truck.transform);
        Truck.Xbutton = Make("X Button", 0, 2.5f, truck.transform);
        Truck.Rigidbody2D = truck.AddComponent<Rigidbody2D>();
        Truck.Move = truck.AddComponent<MoveTransform>();
        Truck.Move.MoveSpeed = new Vector3(4, 0, 0);
        Truck.Move.enabled = false;
        Truck.JumpIntensity = 0.05f;
        Truck.Torque = 30;
        Truck.BackgroundMusic = new AudioClip { name = "menu" };
        Truck.Source = truck.AddComponent<AudioSource>();
        Truck.Source.volume = 0;
        Camera.Target = truck.transform;

        var box = Make("Pet Box", 0, 0);
        box.SetActive(false);
        box.AddComponent<Rigidbody2D>();
        var petBox = box.AddComponent<PetBoxController>();
        petBox.InitialForce = new Vector2(-2, 3);
        petBox.InitialRotation = 90;
        petBox.MaxPunches = 5;
        petBox.Body = box.AddComponent<SpriteRenderer>();
        petBox.DestroyParticle = box.AddComponent<ParticleSystem>();

        var butterfly = Make("Butterfly", -9, 2);
        Butterfly = butterfly.AddComponent<ButterflyController>();
        Butterfly.Targets = new[] { -9, -12, -17, -22, -15 }.Select(x => Make("Butterfly Target", x, 2).transform).ToArray();
        Tutorial = Make("Tutorial", 0, 0).AddComponent<TutorialController>();
        Tutorial.Butterfly = Butterfly;

        var hint = Make("Punch Hint", -7, 2);
        hint.AddComponent<PunchButton>();
        Intro = Make("Intro", 0, 0).AddComponent<IntroSceneController>();
        Intro.TruckTransform = truck.transform;
        Intro.PetBox = petBox;
        Intro.BoxSize = 3;
        Intro.BoxSizeSpeed = 0.05f;
        Intro.BoxTargetSpeed = 0.1f;
        Intro.PlayerPrefab = PlayerPrefab;
        Intro.PunchButtonSprite = hint.AddComponent<SpriteRenderer>();
        Intro.PunchButtonSprite.enabled = false;
        Intro.IntroTrigger = new[] { Zone(-5, 1.5f, Truck.Punch, Intro.BumpSequence), Zone(0, 1.5f, Intro.BoxSequence) };
        Intro.TutorialTriggers = new[] { Zone(-19, -0.5f, Tutorial.SeeButterflyEvent), Zone(-24, -0.5f, Tutorial.FinishedTutorial) };

        var checkpoint = Make("Checkpoint", -14, 0);
        checkpoint.AddComponent<SpriteRenderer>();
        Checkpoint = checkpoint.AddComponent<Checkpoint>();
        Checkpoint.Id = 1;
        Checkpoint.Distance = 1.5f;
        Checkpoint.Active = new Sprite { name = "active" };
        Checkpoint.Deactive = new Sprite { name = "deactive" };
        Checkpoint.PlayerPrefab = PlayerPrefab;
        Checkpoint.SpawnPoint = Make("Spawn Point", 0, -1, checkpoint.transform).transform;
        Checkpoint.Actionable = Make("Prompt", 0, 1.5f, checkpoint.transform);
        Make("Checkpoints", 0, 0).AddComponent<CheckpointsController>().DisableOnCheckpoint = new[] { truck, box };
    }

    // The hero: feet at its position, the wall check point half a unit to its right.
    static GameObject BuildPlayer()
    {
        var prefab = Engine.Prefab("Player");
        prefab.tag = "Player";
        Box(prefab, 1, 1, false).offset = new Vector2(0, 0.5f);
        prefab.AddComponent<Rigidbody2D>();
        var groundCheck = prefab.AddComponent<GroundCheck>();
        groundCheck.GroundMask = 1 << GroundLayer;
        groundCheck.Distance = 0.5f;
        var player = prefab.AddComponent<PlayerController>();
        player.Body = Make("Body", 0, 0, prefab.transform).AddComponent<SkeletonAnimation>();
        player.PeeParticle = Make("Pee", 0.3f, 0.3f, prefab.transform).AddComponent<ParticleSystem>();
        player.WallCheckPoint = Make("Wall Check", 0.5f, 0, prefab.transform).transform;
        player.WallMask = 1 << WallLayer;
        player.Speed = new MoveSpeed { Normal = 4, Stealth = 2, Run = 7 };
        return prefab;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height, bool isTrigger = true)
    {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    // Intro zones sit above the hero's head, in reach of the truck alone.
    static GameObject Zone(float x, float y, params Action[] calls)
    {
        var zone = Make("Zone", x, y);
        Box(zone, 1, 2);
        var action = zone.AddComponent<ActionCall>();
        action.OnTrigger = new UnityEvent();
        action.ShouldDestroy = true;
        foreach (var call in calls)
            action.OnTrigger.AddListener(call);
        return zone;
    }
}
