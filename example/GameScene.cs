// The game scene, build index 1: the controls, the player, the intro camera and eight levels from one
// builder, all at the origin. Prompt spots and the spawn lie more than DetectMaxRange from the enemy's
// wander path along z = 12; the room door stands on that path.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene in code: a GameManager with its clips and on-screen controls, the player
/// with its camera and hold point, then eight levels that are each built the same way under
/// LevelSelect. Build is the entry point and must run first, since the static manager it creates is
/// read by every other builder. BuildPlayer must come before the level loop because Pickup reads
/// holdPoint and BuildLevel reads camHome and the player's camera. Each level gets doors, a car, a
/// bed, an exit, pickups, an intro camera point and an inactive enemy. Levels whose LockSets entry
/// is nonzero also get tools and padlocks, which are stored on GameManager by reflection.
/// </summary>
public static class GameScene
{
    // The Locks_Level_k and AllObj_Level_k sets that GameManager.LevelOn gives each level index; 0: none.
    static readonly int[] LockSets = { 1, 2, 3, 4, 0, 0, 5, 6 };
    /// <summary>
    /// Assigned at the start of Build; every other builder reads it, so none may run before Build
    /// has set it.
    /// </summary>
    static GameManager manager;
    /// <summary>
    /// These are statics that outlive a scene, so a builder that ran before BuildPlayer would get
    /// null or objects from an earlier build.
    /// </summary>
    static GameObject holdPoint, camHome;

    public static void Build()
    {
        GameObject managerObject = Parts.Make("GameManager", null);
        manager = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<AudioSource>();
        manager.ButtonSound = Parts.Clip("ButtonSound");
        manager.Collision = Parts.Clip("Collision");
        manager.BG = Parts.Make<AudioSource>("BG", null);
        manager.Wind = Parts.Wind("Wind");
        BuildControls();
        BuildPlayer();
        manager.StartCam = Parts.Make<Camera>("StartCam", null).gameObject;
        Parts.Make("Spawn", manager.StartCam.transform, new Vector3(0, -1.6f, 0));
        manager.LevelSelect = Parts.Make("LevelSelect", null);
        // Each array has eight slots indexed by level index; BuildLevel fills them, and
        // DoorUnlockCount stays 0 for levels with no lock set.
        manager.Levels = new GameObject[8];
        manager.CamAnimPos = new Transform[8];
        manager.Granny = new GameObject[8];
        manager.DoorUnlockCount = new int[8];
        // An empty array, not null; BuildLevel writes only the numbered Locks_Level_k fields.
        manager.Locks = new GameObject[0];
        for (int i = 0; i < 8; i++)
        {
            BuildLevel(i);
        }
    }

    static void BuildControls()
    {
        manager.C1 = Parts.Make<Canvas>("C1", null);
        Transform c1 = manager.C1.transform;
        manager.OpenObject = Parts.MakeButton("OpenObject", c1, manager.OpenObjectFun);
        manager.PickUpObjB = Parts.MakeButton("PickUp", c1, manager.PickUpObj);
        manager.BadDown = Parts.MakeButton("BadDown", c1, manager.BadDownB);
        manager.BadUp = Parts.MakeButton("BadUp", c1, manager.BadDownB);
        manager.Drop = Parts.MakeButton("Drop", c1, manager.DropObj);
        manager.Pause = Parts.MakeButton("Pause", c1, manager.PauseB);
        manager.PlayerWalk = Parts.Make<ETCJoystick>("PlayerWalk", c1);
        manager.Rotate = Parts.Make<ETCTouchPad>("Rotate", c1);
        manager.Rotate.gameObject.AddComponent<Image>();
        manager.Ring = Parts.Make<Image>("Ring", c1);
        manager.Blood = Parts.Make<Image>("Blood", c1);
        manager.PauseI = Parts.Make<Image>("PauseI", c1);
        // These buttons are children of PauseI, and activeness follows the parent chain, so they
        // stay unclickable until PauseI is shown.
        Parts.MakeButton("Resume", manager.PauseI.transform, manager.ResumeB);
        Parts.MakeButton("Restart", manager.PauseI.transform, manager.RestartB);
        Parts.MakeButton("Home", manager.PauseI.transform, manager.Home);
        manager.GameOver = Parts.Make<Image>("GameOver", c1);
        // Restart and Home exist under two panels; Program.Click takes the first active button
        // with that name, so which one runs depends on which panel is showing.
        Parts.MakeButton("Restart", manager.GameOver.transform, manager.RestartB);
        Parts.MakeButton("Home", manager.GameOver.transform, manager.Home);
        manager.WinI = Parts.Make<Image>("WinI", c1);
        Parts.MakeButton("Next", manager.WinI.transform, manager.NewLevel);
        Parts.MakeButton("Home", manager.WinI.transform, manager.Home);
        manager.LeaveHouseText = Parts.Make<Text>("LeaveHouseText", c1);
        manager.LeaveHouseText.text = "Leave The House";
        manager.AllObjectName = Parts.Make<Text>("AllObjectName", c1);
        manager.HintText = Parts.Make<Text>("HintText", c1);
        // Only OpenObject, Pause, the joystick and the touch pad stay visible at start.
        Parts.Hide(manager.PickUpObjB, manager.BadDown, manager.BadUp, manager.Drop, manager.Ring, manager.Blood, manager.PauseI, manager.GameOver, manager.WinI, manager.LeaveHouseText, manager.AllObjectName, manager.HintText);
    }

    static void BuildPlayer()
    {
        manager.Player = Parts.Make("Player", null);
        manager.Player.tag = "Player";
        manager.Player.layer = 8;
        manager.Player.AddComponent<Rigidbody>();
        // The box is centred 0.9 up and 2 tall, so it spans y -0.1 to 1.9 and is solid, not a
        // trigger.
        Parts.Box(manager.Player, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 2, 0.6f), false);
        Player player = manager.Player.AddComponent<Player>();
        player.Cam = Parts.Make<Camera>("PlayerCam", manager.Player.transform, new Vector3(0, 1.22f, 0));
        // HoldPoint is a child of the camera, so it follows the camera's turns. The offset is 0.3
        // right, 0.4 down and 0.7 ahead in camera space, and every pickup receives it as PosPoint.
        holdPoint = Parts.Make("HoldPoint", player.Cam.transform, new Vector3(0.3f, -0.4f, 0.7f));
        // CamHome sits at the camera's height but directly under the player, so it does not turn
        // with the camera; the bed's CamPos points here.
        camHome = Parts.Make("CamHome", manager.Player.transform, new Vector3(0, 1.22f, 0));
    }

    static void BuildLevel(int index)
    {
        // Names are one-based (index 0 gives Level1), and every level sits at the origin of
        // LevelSelect, so the levels overlap.
        Transform level = Parts.Make("Level" + (index + 1), manager.LevelSelect.transform).transform;
        // Centred at -0.5 with a height of 1, the floor's top is at y 0; it spans x and z from -20
        // to 20.
        Parts.Box(Tagged(Parts.Make("Floor", level), "Floor"), new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), false);
        GameObject roomDoor = Openable("RoomDoor", level, new Vector3(0, 1, 12), "Door", new Vector3(0.2f, 2, 2));
        Openable("Drawer", level, new Vector3(-4, 0.8f, -12), "TableDoor", new Vector3(1, 0.6f, 0.6f));
        Openable("Cupboard", level, new Vector3(-8, 1, -12), "Locker", new Vector3(1, 2, 1));
        Openable("MainDoor", level, new Vector3(0, 1, -16), "MainDoor", new Vector3(2, 2, 0.2f));
        // The Rigidbody is added after Openable, so the car already has its collider, clips and
        // Animator.
        GameObject car = Openable("Car", level, new Vector3(8, 0.75f, -12), "Car", new Vector3(2, 1.5f, 2));
        car.AddComponent<Rigidbody>();
        // The car is handed the player's camera. Its own CarCam child is created hidden.
        car.GetComponent<ObjectOpenClose>().MainCam = manager.Player.GetComponent<Player>().Cam.gameObject;
        Parts.Hide(Parts.Make<Camera>("CarCam", car.transform, new Vector3(0, 1, 0)));
        GameObject bed = Tagged(Parts.Make("Bed", level, new Vector3(10, 0, -2)), "Bad");
        Parts.Box(bed, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 3), true);
        // Unlike Openable objects, the bed's ObjectOpenClose gets only CamPos, with no clips and
        // no Animator.
        bed.AddComponent<ObjectOpenClose>().CamPos = camHome;
        Parts.Make("HidePose", bed.transform, new Vector3(0, 0.3f, 0));
        GameObject exit = Parts.Make("Exit", level, new Vector3(0, 0, -19));
        // The box is a trigger spanning z -20 to -18, beyond MainDoor at z -16.
        Parts.Box(exit, new Vector3(0, 1, 0), new Vector3(4, 2, 2), true);
        exit.AddComponent<Win>();
        Pickup("Locker", level, new Vector3(-8, 0.15f, -8));
        Pickup("CarKey", level, new Vector3(8, 0.15f, -8));
        manager.CamAnimPos[index] = Parts.Make("IntroCam", level, new Vector3(0, 1.6f, -4)).transform;
        manager.Granny[index] = Enemy(level, roomDoor);
        // When the entry is 0, no Hammer or Code pickups or padlocks exist in that level.
        if (LockSets[index] > 0)
        {
            GameObject[] tools = { Pickup("Hammer", level, new Vector3(-4, 0.15f, -8)), Pickup("Code", level, new Vector3(4, 0.15f, -8)) };
            // Each padlock takes the name of one tool and sits just inside MainDoor at z -15.8.
            GameObject[] locks = { Lock("Hammer", level, new Vector3(-0.8f, 1, -15.8f)), Lock("Code", level, new Vector3(0.8f, 1, -15.8f)) };
            // As the Inspector fills the per-set fields of GameManager by name.
            typeof(GameManager).GetField("Locks_Level_" + LockSets[index]).SetValue(manager, locks);
            // Type.GetField(string) finds only public fields; if there is no such field it returns
            // null and SetValue throws. The tool list is a new List built from the array.
            typeof(GameManager).GetField("AllObj_Level_" + LockSets[index]).SetValue(manager, new List<GameObject>(tools));
            // This is always 2 here, one for each padlock.
            manager.DoorUnlockCount[index] = locks.Length;
        }
    }

    /// <summary>
    /// Returns the same object so tagging can be chained inside other calls.
    /// </summary>
    static GameObject Tagged(GameObject tagged, string tag)
    {
        tagged.tag = tag;
        return tagged;
    }

    /// <summary>
    /// Fills the four clip fields with placeholder clips named after them.
    /// </summary>
    static ObjectOpenClose WithClips(ObjectOpenClose item)
    {
        item.DoorOpen = Parts.Clip("DoorOpen");
        item.DoorCLose = Parts.Clip("DoorCLose");
        item.PickUp = Parts.Clip("PickUp");
        item.Drop = Parts.Clip("Drop");
        return item;
    }

    static GameObject Openable(string name, Transform level, Vector3 position, string tag, Vector3 size)
    {
        GameObject openable = Tagged(Parts.Make(name, level, position), tag);
        WithClips(openable.AddComponent<ObjectOpenClose>());
        openable.AddComponent<Animator>();
        // The box is centred on the object's origin with the given size and is solid.
        Parts.Box(openable, Vector3.zero, size, false);
        return openable;
    }

    static GameObject Pickup(string name, Transform level, Vector3 position)
    {
        GameObject pickup = Tagged(Parts.Make(name, level, position), "PickUp");
        ObjectOpenClose item = WithClips(pickup.AddComponent<ObjectOpenClose>());
        // Needs BuildPlayer to have run, or this reads null or an older hold point.
        item.PosPoint = holdPoint;
        item.Red = new Material { name = "Red" };
        pickup.AddComponent<Rigidbody>();
        // A solid 0.3 cube centred on the pickup.
        Parts.Box(pickup, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), false);
        return pickup;
    }

    static GameObject Lock(string name, Transform level, Vector3 position)
    {
        GameObject padlock = Parts.Make(name, level, position);
        padlock.AddComponent<MeshRenderer>();
        // Kinematic, so the padlock is not moved by physics.
        padlock.AddComponent<Rigidbody>().isKinematic = true;
        Parts.Make("Shut", padlock.transform);
        // Shut starts active and Broken starts inactive.
        Parts.Make("Broken", padlock.transform).SetActive(false);
        return padlock;
    }

    static GameObject Enemy(Transform level, GameObject roomDoor)
    {
        // Starts at x -14, two units beyond Target1 on the same line z = 12.
        GameObject enemy = Parts.Make("Granny", level, new Vector3(-14, 0, 12));
        GrannyTarget granny = enemy.AddComponent<GrannyTarget>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        Parts.Box(enemy, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 2, 0.6f), false);
        Parts.Make("Eyes", enemy.transform, new Vector3(0, 1.5f, 0));
        Parts.Make("Body", enemy.transform);
        Camera attackCam = Parts.Make<Camera>("AttackCam", enemy.transform, new Vector3(0, 1.5f, 0.5f));
        attackCam.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        Parts.Hide(attackCam);
        // The wander points lie at x -12 and 12 on z = 12; the room door at x 0 is between them.
        granny.Targets = new[] { Parts.Make("Target1", level, new Vector3(-12, 0, 12)).transform, Parts.Make("Target2", level, new Vector3(12, 0, 12)).transform };
        granny.Player = manager.Player.transform;
        granny.Door = roomDoor;
        granny.Laugh = Parts.Clip("Laugh");
        granny.FootStep = Parts.Clip("FootStep");
        granny.GrannyAttack = Parts.Clip("GrannyAttack");
        granny.PlayerDetectSound = Parts.Clip("PlayerDetectSound");
        // Detection spans 10 for the max and 5 for the min; what GrannyTarget does with them is in
        // its own code.
        granny.DetectMaxRange = 10;
        granny.DetectMinRange = 5;
        // Inactive objects are left out of FindObjectsOfType, so Program.Screen prints no enemy
        // line until something activates it.
        enemy.SetActive(false);
        return enemy;
    }
}
