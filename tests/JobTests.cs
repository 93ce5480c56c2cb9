/*
 * Drives game components through scripted scenarios and checks their state after each step. Each
 * test either loads the intro scene or builds bare objects, feeds input and elapsed time through
 * Play and Engine, then asserts on positions, velocities, sounds, animations and saved
 * preferences. The static constructor points PlayerPrefs at a temporary file once for the class.
 * The instance constructor wipes those prefs and reloads the "test" scene before every test, so no
 * saved checkpoint carries from one test into the next.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using static IntroScene;
using static Xunit.Assert;

// A test a job of shared/jobs.md, then the branches they rest on.
public class JobTests
{
    /// <summary>
    /// A real file is used so that checkpoint tests can read the saved keys back from disk with
    /// File.ReadAllLines and compare the exact lines.
    /// </summary>
    static JobTests() => PlayerPrefs.FilePath = Path.GetTempFileName();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test body. Clearing
    /// prefs first means Spawn and Load start with no saved checkpoint, and Restart writes its own.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("test");
        Engine.Step();
    }

    /// <summary>
    /// Name of the animation on track 0 of the player's Spine body, as the walk, idle and
    /// checkpoint checks read it.
    /// </summary>
    static string Animation => PlayerController.Instance.Body.state.GetCurrent(0).Animation.Name;
    /// <summary>
    /// Sound checks compare this right after the step that should play the effect, since it holds
    /// one clip name at a time.
    /// </summary>
    static string Sound => IntroScene.Sound.EffectsSource.LastClip.name;
    static void Play(string line) => Program.Play(line);

    /// <summary>
    /// Builds a lone object at (x, y) with the given tag and one new T. Trigger zones in later
    /// tests filter on that tag; for example, Make&lt;BoxCollider2D&gt;(0, 0, "Player") gives a
    /// Player-tagged collider at the origin.
    /// </summary>
    static T Make<T>(float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector3(x, y);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The new component shares the existing one's object and transform, so colliders, bodies and
    /// renderers move together.
    /// </summary>
    static T Add<T>(Component component) where T : Component, new() => component.gameObject.AddComponent<T>();

    /// <summary>
    /// Turns the object into a trigger zone. Tests then place a tagged collider at the same spot
    /// and step before checking the zone's effect.
    /// </summary>
    static void Trigger(Component component) => Add<BoxCollider2D>(component).isTrigger = true;

    /// <summary>
    /// The checkpoint is written before Load, so the load sees it. The default scene is the intro's
    /// Name. The result is null when no player exists after the step, which is what a save for
    /// another scene produces.
    /// </summary>
    static PlayerController Restart(string scene = Name)
    {
        PlayerPrefs.SetInt("checkpoint", 1);
        PlayerPrefs.SetString("checkpoint_scene", scene);
        Load();
        Engine.Step();
        return PlayerController.Instance;
    }

    /// <summary>
    /// Loads with no saved checkpoint and spawns the prefab at the intro checkpoint, giving a
    /// player that skipped the opening sequence.
    /// </summary>
    static PlayerController Spawn()
    {
        Load();
        IntroScene.Checkpoint.Spawn(PlayerPrefab);
        Engine.Step();
        return PlayerController.Instance;
    }

    /// <summary>
    /// The first Jump starts the truck, and "2.2" lets the bump launch the pet box before the
    /// caller checks anything.
    /// </summary>
    static IntroSceneController BoxSequence()
    {
        Load();
        Play("Jump");
        Play("2.2");
        return Intro;
    }

    [Fact]
    public void TruckStartsOnTheFirstJumpOnly()
    {
        Load();
        var truck = Truck;
        Play("Jump");
        // The first Jump starts the truck while the menu music keeps playing and the X button
        // object is already gone.
        True(truck.Move.enabled);
        Equal("menu", IntroScene.Sound.MusicSource.clip.name);
        True(truck.Xbutton == null);
        Play("1");
        InRange(truck.Source.volume, 0.5f, 0.99f);
        InRange(truck.Body.transform.position.y - truck.transform.position.y, 0.2f, 0.25f);
        // Stopping the truck by hand and jumping again must leave it stopped, which shows that
        // only the first Jump starts it.
        truck.Move.enabled = false;
        Play("Jump");
        False(truck.Move.enabled);
    }

    [Fact]
    public void BumpLaunchesThePetBox()
    {
        Load();
        Play("Jump");
        Play("1");
        var box = Intro.PetBox;
        // The bump spins the truck at 30 and throws the box up and left at (-4, 6). Its height is
        // compared to three decimals.
        Equal(30, Truck.Rigidbody2D.angularVelocity);
        Equal("bump", Sound);
        Equal(-0.76f, box.transform.position.y, 3);
        Equal(new Vector2(-4, 6), box.Rigidbody2D.velocity);
    }

    [Fact]
    public void BoxSequenceFollowsTheBoxAndShowsThePulsingHint()
    {
        var intro = BoxSequence();
        Equal(3, IntroScene.Camera.DesiredSize);
        Same(intro.PetBox.transform, IntroScene.Camera.Target);
        // The camera zooms to size 3 and follows the box while every tutorial trigger is on.
        True(intro.TutorialTriggers.All(trigger => trigger.activeSelf));
        Play("1");
        True(intro.PunchButtonSprite.enabled);
        True(Truck.Source.volume < 0.5f);
        // The tracked maximum and minimum start outside the real scale range so the first sample
        // replaces both. Over 60 steps, the hint peaking at 1.1 and dipping below 1.02 shows it
        // pulses rather than holding still.
        float largest = 0, smallest = 2;
        for (var i = 0; i < 60; i++, Engine.Step())
        {
            largest = Math.Max(largest, intro.PunchButtonSprite.transform.localScale.x);
            smallest = Math.Min(smallest, intro.PunchButtonSprite.transform.localScale.x);
        }
        Equal(1.1f, largest, 2);
        True(smallest < 1.02f);
    }

    [Fact]
    public void PunchesHopOnlyWhenStillAndBreakTheBox()
    {
        var box = BoxSequence().PetBox;
        // A punch on the resting box plays box_punch and gives it 6 upward.
        Play("Jump");
        Equal("box_punch", Sound);
        Equal(6, box.Rigidbody2D.velocity.y);
        // Once the box is given sideways motion, the next Jump is expected to leave a y velocity
        // of 30, not the 6 of a punch from rest.
        box.Rigidbody2D.velocity = Vector2.right;
        Play("Jump");
        Equal(30, box.Rigidbody2D.velocity.y);
        Play("0.3");
        Equal(Vector3.one, box.transform.localScale);
        // Three more punches break the box: the player appears at its position, the camera
        // switches to the player, and the player is thrown up at 20. The box object is gone two
        // units of time later.
        Play("Jump");
        Play("Jump");
        Play("Jump");
        var player = PlayerController.Instance;
        Equal("box_break", Sound);
        Equal(box.transform.position, player.transform.position);
        Same(player.transform, IntroScene.Camera.Target);
        Equal(20, player.GetComponent<Rigidbody2D>().velocity.y);
        Play("2");
        True(box == null);
    }

    [Fact]
    public void HeroWalksIsStoppedByWallsJumpsAndFreezes()
    {
        var player = Restart();
        var body = player.GetComponent<Rigidbody2D>();
        // Walking left for 0.5 from the checkpoint ends near x -16, facing left (negative x scale)
        // with the Walk animation.
        Play("Horizontal=-1 0.5");
        Equal(-16, player.transform.position.x, 1);
        True(player.Body.transform.localScale.x < 0 && Animation == "Walk");
        // The pressed Jump shows in InputController only until the next step, and the jump itself
        // gives 10 upward.
        Input.Press("Jump");
        True(InputController.Jump);
        Engine.Step();
        False(InputController.Jump);
        Equal(10, body.velocity.y);
        body.velocity = Vector2.right;
        // Placed in the air at y 2, a Jump gives no lift, so jumping depends on the ground.
        player.transform.position = new Vector3(-16, 2);
        Play("Jump");
        Equal(0, body.velocity.y);
        player.transform.position = new Vector3(-16, -1);
        // With both flags off, right and jump input leave the player at x -16, at rest, in Idle.
        player.CanMove = player.CanJump = false;
        Play("Horizontal=1 Jump 0.2");
        Equal(-16, player.transform.position.x);
        Equal(0, body.velocity.y);
        Equal("Idle", Animation);
        player.CanMove = true;
        // Walking right from 4.5 stops at 5.
        player.transform.position = new Vector3(4.5f, -1);
        Play("Horizontal=1 0.5");
        Equal(5, player.transform.position.x, 3);
        // With the wall check moved to the left side, walking left from 7.5 stops at 7, and
        // walking right then reaches 8.
        player.WallCheckPoint.localPosition = new Vector3(-0.5f, 0);
        player.transform.position = new Vector3(7.5f, -1);
        Play("Horizontal=-1 0.5");
        Equal(7, player.transform.position.x, 3);
        Play("Horizontal=1 0.25");
        Equal(8, player.transform.position.x, 1);
    }

    [Fact]
    public void MoveSpeedForEachState()
    {
        var speed = new MoveSpeed { Normal = 1, Stealth = 2, Run = 3 };
        // Select feeds each state to GetSpeedForState in order, so the result pairs Normal with 1,
        // Stealth with 2 and Run with 3.
        Equal(new[] { 1f, 2f, 3f }, new[] { MoveState.Normal, MoveState.Stealth, MoveState.Run }.Select(speed.GetSpeedForState));
    }

    [Fact]
    public void CheckpointPromptsWithinReachAndSavesAfterTheRoutine()
    {
        var player = Spawn();
        var prompt = IntroScene.Checkpoint.Actionable;
        True(prompt.activeSelf);
        // At either position the player is out of reach: the prompt is off and Action starts no
        // routine.
        foreach (var position in new[] { new Vector3(-15.6f, -1), new Vector3(-14, 0.1f) })
        {
            player.transform.position = position;
            Play("Action");
            False(prompt.activeSelf || player.PreventAnimation);
        }
        // In reach but unable to move, Action still starts nothing.
        player.CanMove = false;
        player.transform.position = new Vector3(-15, -1);
        Play("Action");
        False(prompt.activeSelf || player.PreventAnimation);
        player.CanMove = true;
        player.transform.position = new Vector3(-15, -1);
        // In reach and free to move, Action locks movement and turns the player left. After 0.35
        // the Xixizaum animation, pee sound and particles run. A further 0.8 stops the particles
        // with nothing saved yet. Only after another 0.9 is the sprite active, control returned
        // and the checkpoint written.
        Play("Action");
        False(player.CanMove || player.Right);
        Play("0.35");
        Equal("Xixizaum", Animation);
        Equal("pee", Sound);
        True(player.PeeParticle.isPlaying);
        Play("0.8");
        False(player.PeeParticle.isPlaying || PlayerPrefs.HasKey("checkpoint"));
        Play("0.9");
        Equal("active", IntroScene.Checkpoint.SpriteRenderer.sprite.name);
        True(player.CanMove && player.CanJump);
        // The file holds one key per line, each as key, tab, value, in this order.
        Equal(new[] { "checkpoint\t1", "checkpoint_scene\t" + Name }, File.ReadAllLines(PlayerPrefs.FilePath));
    }

    [Fact]
    public void SavedCheckpointRestartsThereAndKeepsItsObjects()
    {
        var player = Restart();
        var intro = Intro;
        // Restarting at the saved checkpoint puts the player at (-14, -1), removes the truck, and
        // moves the butterfly to target 4 with all triggers on.
        Equal(new Vector3(-14, -1), player.transform.position);
        True(Truck == null);
        Equal(4, Butterfly.CurrentTarget);
        True(intro.IntroTrigger.Concat(intro.TutorialTriggers).All(trigger => trigger.activeSelf));
        // With checkpoint 1 saved, the check given Id 1 survives one step and the other, left at
        // its default Id, is destroyed. After ClearCheckpoints empties the file, a new check with
        // Id 1 is destroyed as well.
        var checks = new[] { Make<CheckpointCheck>(), Make<CheckpointCheck>() };
        checks[0].Id = 1;
        Engine.Step();
        True(checks[0] != null && checks[1] == null);
        IntroScene.Checkpoint.ClearCheckpoints();
        Empty(File.ReadAllLines(PlayerPrefs.FilePath));
        checks[1] = Make<CheckpointCheck>();
        checks[1].Id = 1;
        Engine.Step();
        True(checks[1] == null);
    }

    [Fact]
    public void SaveForAnotherSceneChangesNothing()
    {
        // A checkpoint saved for "other" spawns no player and leaves the truck, butterfly and
        // checkpoint sprite in their start state.
        True(Restart("other") == null);
        False(Truck == null);
        Equal(0, Butterfly.CurrentTarget);
        Equal("deactive", IntroScene.Checkpoint.SpriteRenderer.sprite.name);
    }

    [Fact]
    public void DeathReloadsTheSceneAtTheCheckpoint()
    {
        var player = Restart();
        // At x 3 the player dies within 1. The old reference then compares equal to null under
        // Unity's destroyed-object equality, while the new instance stands at the checkpoint.
        player.transform.position = new Vector3(3, -1);
        Play("1");
        True(player == null);
        Equal(new Vector3(-14, -1), PlayerController.Instance.transform.position);
    }

    [Fact]
    public void TutorialMovesTheButterflyAndEnds()
    {
        var player = Spawn();
        var butterfly = Butterfly;
        // After SeeButterflyEvent, right input for 1.05 leaves the player at -14 while the
        // butterfly moves to target 1. Half a unit later, control is back and the butterfly is
        // near x -10.
        Tutorial.SeeButterflyEvent();
        Play("Horizontal=1 1.05");
        Equal(-14, player.transform.position.x);
        Equal(1, butterfly.CurrentTarget);
        Play("0.5");
        True(player.CanMove && player.CanJump);
        InRange(butterfly.transform.position.x, -10.2f, -9.8f);
        // The key is set only so FinishedTutorial can be seen deleting it. The call also hides the
        // player, and 0.6 later scene_run is active.
        PlayerPrefs.SetInt("checkpoint", 1);
        Tutorial.FinishedTutorial();
        False(PlayerPrefs.HasKey("checkpoint") || player.gameObject.activeSelf);
        Play("0.6");
        Equal("scene_run", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChangeSceneFadesThenLoads()
    {
        Load();
        var fade = SceneTransitionController.Instance.Fade;
        Make<ChangeScene>().LoadScene("scene_run");
        // At 0.25 the fade is partly opaque, and after a further 0.3 the new scene is active.
        Play("0.25");
        InRange(fade.color.a, 0.1f, 0.99f);
        Play("0.3");
        Equal("scene_run", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraFollowsZoomsShakesAndObeysZones()
    {
        var camera = Add<MainCameraController>(Make<Camera>());
        camera.MinPosition = new Vector2(-10, -10);
        camera.MaxPosition = new Vector2(10, 10);
        camera.DesiredSize = 3;
        camera.SizeSpeed = 0.5f;
        // After one step with the target at (4, 20), the camera is expected at (2, 10) with size
        // 4. This is partway toward the target and size 3, and y stays within the MaxPosition
        // limit of 10.
        camera.Target = Make<SpriteRenderer>(4, 20).transform;
        Engine.Step();
        Equal(new Vector3(2, 10), camera.transform.position);
        Equal(4, camera.GetComponent<Camera>().orthographicSize);
        camera.Target = null;
        // ShakeTime is static and set on the class. With no target and a shake amount of 1, one
        // step moves x away from 2.
        camera.Shakeamount = Vector2.one;
        MainCameraController.ShakeTime = 0.01f;
        Engine.Step();
        NotEqual(2, camera.transform.position.x);
        // Both zones and the Player collider sit at x 20. After one step the size target is 7, the
        // camera follows the player, and the target zone destroys itself because ShouldDestroy is
        // set.
        var size = Make<ChangeCameraSize>(20);
        size.NewSize = 7;
        var target = Make<ChangeCameraTarget>(20);
        target.ChangeToPlayer = target.ShouldDestroy = true;
        Trigger(size);
        Trigger(target);
        var player = Make<BoxCollider2D>(20, 0, "Player");
        Engine.Step();
        Equal(7, camera.DesiredSize);
        Same(player.transform, camera.Target);
        True(target == null);
    }

    [Fact]
    public void TriggerEventsAnswerOnlyTheirTag()
    {
        // The string records listeners in firing order. ActionCall answers only the Player
        // collider and removes itself, EnemyAction answers only the Enemy collider and stays, and
        // the untagged collider fires neither.
        var calls = "";
        var action = Make<ActionCall>();
        action.OnTrigger = new UnityEvent();
        action.OnTrigger.AddListener(() => calls += "player ");
        action.ShouldDestroy = true;
        var enemyAction = Make<EnemyAction>();
        enemyAction.OnTrigger = new UnityEvent();
        enemyAction.OnTrigger.AddListener(() => calls += "enemy");
        foreach (var zone in new Component[] { action, enemyAction, Make<ChangeMoveTranform>() })
            Trigger(zone);
        Make<BoxCollider2D>(0, 0, "Player");
        Make<BoxCollider2D>(0, 0, "Enemy");
        Make<BoxCollider2D>();
        Engine.Step();
        Equal("player enemy", calls);
        True(action == null && enemyAction != null);
    }

    [Fact]
    public void EnemyMovesJumpsAndTurnsInZones()
    {
        var enemy = Make<EnemyController>(0, 0, "Enemy");
        Add<BoxCollider2D>(enemy);
        var body = Add<Rigidbody2D>(enemy);
        enemy.GroundCheck = Add<GroundCheck>(enemy);
        var move = Add<MoveTransform>(enemy);
        // The enemy moves right at 2 through a jump zone at x 1 and a turn zone at x 3. After 0.5
        // the jump has given 15 upward.
        move.MoveSpeed = new Vector3(2, 0);
        var jump = Make<EnemyJump>(1);
        var turn = Make<ChangeMoveTranform>(3);
        turn.MoveChange = new Vector3(-1, 1, 1);
        Trigger(jump);
        Trigger(turn);
        Engine.Run(0.5f);
        Equal(15, body.velocity.y);
        Engine.Run(1);
        // The expected -2 is (2, 0) scaled by (-1, 1, 1) per component. The enemy then heads back
        // and ends between 0.9 and 1.2.
        Equal(-2, move.MoveSpeed.x);
        InRange(enemy.transform.position.x, 0.9f, 1.2f);
    }

    [Fact]
    public void BridgeCollapsesSegmentBySegment()
    {
        Load();
        var bridge = Make<DestroyBridgeController>();
        var walks = bridge.Walks = new[] { Make<BridgeWalkController>(), Make<BridgeWalkController>(), Make<BridgeWalkController>() };
        foreach (var walk in walks)
            walk.DestroyParticle = Add<ParticleSystem>(walk.Sprite = Add<SpriteRenderer>(walk));
        var pillar = Make<BridgePillarController>();
        pillar.FinalAngle = 90;
        bridge.Pillars = new[] { pillar, Make<BridgePillarController>(), Make<BridgePillarController>() };
        var box = Make<BoxController>();
        box.SpriteRenderer = Add<SpriteRenderer>(box);
        box.Deathparticle = Add<ParticleSystem>(box);
        Add<BoxCollider2D>(box);
        bridge.Boxes = new[] { box };
        bridge.ExtraFloor = new GameObject();
        bridge.Checkpoint = new GameObject();
        bridge.DestroyBridge();
        // After 0.45 the extra floor is gone, the shake runs past 2.5 and the second walk is
        // hidden, while the third walk and the checkpoint remain. Each later wait removes the next
        // part: the checkpoint with bridge_break, then the pillar reaching 90 with the box broken,
        // and finally the box and last walk destroyed.
        Play("0.45");
        True(bridge.ExtraFloor == null && MainCameraController.ShakeTime > 2.5f);
        False(walks[1].Sprite.enabled || bridge.Checkpoint == null);
        True(walks[2].Sprite.enabled);
        Play("0.8");
        True(bridge.Checkpoint == null);
        Equal("bridge_break", Sound);
        Play("0.8");
        Equal(90, pillar.transform.eulerAngles.z);
        False(box.SpriteRenderer.enabled || box.GetComponent<BoxCollider2D>().enabled);
        Equal("box_break", Sound);
        Play("3");
        True(box == null && walks[2] == null);
    }

    [Fact]
    public void AntennaFallsAndBreaksIntoSpinningPieces()
    {
        var player = Restart();
        var antenna = Make<AnthenaController>();
        antenna.FinalAngle = 80;
        antenna.SpriteRenderer = Add<SpriteRenderer>(antenna);
        antenna.Collider = Add<EdgeCollider2D>(antenna);
        var piece = Make<PIeceController>();
        piece.Rigidbody2D = Add<Rigidbody2D>(piece);
        piece.Torque = new Vector2(10, 20);
        piece.Time = 1;
        antenna.Pieces = new[] { piece.gameObject };
        piece.gameObject.SetActive(false);
        antenna.Break();
        // During the first unit the player is frozen. By 2.05 the antenna rests at 80 with its
        // sprite and collider off, and control is back.
        Play("1");
        False(player.CanMove || player.CanJump);
        Play("1.05");
        Equal(80, antenna.transform.eulerAngles.z);
        False(antenna.SpriteRenderer.enabled || antenna.Collider.enabled);
        True(player.CanMove && player.CanJump);
        Engine.Step();
        // The piece spins with a magnitude within its Torque range of 10 to 20, and it is
        // destroyed once its Time of 1 has passed.
        InRange(Math.Abs(piece.Rigidbody2D.angularVelocity), 10, 20);
        Play("1.05");
        True(piece == null);
    }

    [Fact]
    public void WallFadesWhileThePlayerIsInside()
    {
        var wall = Make<WallController>();
        var sprite = Add<SpriteRenderer>(wall);
        sprite.color = new Color(1, 1, 1, 0.5f);
        wall.FinalFade = 0.2f;
        Trigger(wall);
        // With no player inside, the wall rises from 0.5 to full alpha. With a player inside it
        // fades to FinalFade 0.2, and once the player moves to x 5, outside the zone, it returns
        // to 1.
        Engine.Run(0.2f);
        Equal(1, sprite.color.a);
        var player = Make<BoxCollider2D>(0, 0, "Player");
        Engine.Run(1.1f);
        Equal(0.2f, sprite.color.a, 3);
        player.transform.position = new Vector3(5, 0);
        Engine.Run(1.1f);
        Equal(1, sprite.color.a);
    }

    [Fact]
    public void ParallaxFollowsTheCameraFraction()
    {
        var camera = Add<MainCameraController>(Make<Camera>(25));
        camera.MaxPosition = new Vector2(100, 0);
        var layer = Make<ParallaxController>();
        layer.MinPosition = new Vector2(10, 5);
        layer.MaxPosition = new Vector2(30, 7);
        Engine.Step();
        // With the camera at x 25 of 0 to 100, the layer sits a quarter of the way from 10 to 30,
        // so x is 10 + 20 × 0.25 = 15, and y stays at 5.
        Equal(new Vector3(15, 5), layer.transform.position);
        layer.OverrideCameraLimits = true;
        layer.CamMax = new Vector2(75, 0);
        layer.CameraRef = camera.transform;
        // GetMin is expected to take the camera's (25, 0) as CamMin and the layer's current x of
        // 15 as MinPosition.x. The camera then sits at fraction 0 of 25 to 75, so the layer stays
        // at 15.
        layer.GetMin();
        Engine.Step();
        Equal(new Vector2(25, 0), layer.CamMin);
        Equal(15, layer.MinPosition.x);
        Equal(15, layer.transform.position.x);
        // ShouldNotMove leaves the layer wherever it is placed.
        layer.ShouldNotMove = true;
        layer.transform.position = Vector3.one;
        Engine.Step();
        Equal(Vector3.one, layer.transform.position);
    }

    [Fact]
    public void MoversMoveRotateAndKeepTheMidpoint()
    {
        var move = Make<MoveTransform>();
        move.MoveSpeed = new Vector3(2, 0);
        move.Space = Space.Self;
        move.transform.eulerAngles = new Vector3(0, 0, 90);
        var rotate = Make<RotateTransform>();
        rotate.Angle = new Vector3(0, 0, 90);
        var mid = Make<MidPosition>(7, 7);
        mid.A = Make<SpriteRenderer>().transform;
        Engine.Run(1);
        // Rotated 90 and moving in its own space, the mover's local x speed of 2 becomes world y,
        // reaching 2 after 1. The rotator turns 90 in the same time.
        Equal(2, move.transform.position.y, 3);
        Equal(90, rotate.transform.eulerAngles.z, 3);
        // With only A set, the midpoint object stays put. Once a disabled PlayerController exists
        // at (4, 2), it moves halfway between A at the origin and that player, to (2, 1).
        Equal(new Vector3(7, 7), mid.transform.position);
        Make<PlayerController>(4, 2).enabled = false;
        Engine.Step();
        Equal(new Vector3(2, 1), mid.transform.position);
    }

    [Fact]
    public void SoundsPlayByNameAndMusicChangesByName()
    {
        Load();
        SoundController.PlaySfx("pee", 0.5f);
        SoundController.PlaySfx("unknown");
        // The unknown name leaves pee as the last clip, and the requested 0.5 is expected to reach
        // the source as a scale of 0.4.
        Equal("pee", Sound);
        Equal(0.4f, IntroScene.Sound.EffectsSource.LastVolumeScale, 3);
        var music = IntroScene.Sound.MusicSource;
        SoundController.ChangeBmg("menu", music.clip = new AudioClip());
        // With the clip cleared, a second ChangeBmg under the same name "menu" is expected to
        // leave the music without a clip.
        music.clip = null;
        SoundController.ChangeBmg("menu", new AudioClip());
        Null(music.clip);
    }

    [Fact]
    public void DraggedObjectFollowsTheMouse()
    {
        // The camera carries the MainCamera tag so the drag can use Camera.main to turn mouse
        // positions into world positions.
        Make<Camera>(0, 0, "MainCamera");
        var dragged = Make<DraggableTransform>();
        Add<BoxCollider2D>(dragged);
        Input.mousePosition = new Vector3(400, 300);
        Engine.Step();
        // Holding begins over the object at (400, 300), then the mouse moves while held. After
        // release, the object is expected at (1, 1).
        Input.MouseHeld = true;
        Engine.Step();
        Input.mousePosition = new Vector3(460, 360);
        Engine.Run(0.03f);
        Input.MouseHeld = false;
        Input.mousePosition = Vector3.one;
        Engine.Step();
        Equal(new Vector3(1, 1), dragged.transform.position);
    }
}
