// Each test drives the scripts through the example's own scenes and commands, from a fresh scene 0
// and known PlayerPrefs. The engine's state is static, so the tests run one after another.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Time.timeScale is static, so a test that ended paused would leave deltaTime at 0 for the
    /// next one; the prefs are written before Program.Open so the opened scene reads them, e.g.
    /// isNext 1 opens on SelectLevel.
    /// </summary>
    static void Open(int unlockLevel = 0, int isNext = 0)
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("IsNext", isNext);
        PlayerPrefs.SetInt("UnlockLevel", unlockLevel);
        PlayerPrefs.SetInt("LoadLevelNo", 0);
        PlayerPrefs.SetInt("sound", 0);
        Program.Open();
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    static string Run(params string[] commands)
    {
        // Everything printed while Console.Out is swapped lands in the buffer, including the
        // "error:" lines that Guard writes for script exceptions.
        StringWriter printed = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(printed);
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        System.Console.SetOut(console);
        return printed.ToString();
    }

    static string PlayLevel(int level, params string[] commands)
    {
        // The tests expect the player and enemy to appear between 15.9 and 16.1 s after choosing a
        // level, so 16.1 s puts every caller just past the intro.
        return Run(new[] { "click Play", "click Level" + level, "wait 16.1" }.Concat(commands).ToArray());
    }

    static bool Shown(string name)
    {
        // Only the first screen line counts: text before its first colon is dropped and the rest
        // is split on ':' and ','; an entry matches when it equals the name or is the name
        // followed by a space and a quote, so Shown("AllObjectName") matches AllObjectName
        // "Hammer" while Shown("Lock3") would not match Lock30.
        return Program.Screen().Split('\n')[0].Split(':', ',').Skip(1).Select(shown => shown.Trim()).Any(shown => shown == name || shown.StartsWith(name + " \""));
    }

    static T Get<T>(string name) where T : Component
    {
        // First throws when no object has that name, and returns the first one found when several
        // share it.
        return Object.FindObjectsOfType<T>().First(found => found.name == name);
    }

    /// <summary>
    /// A property rather than a field, so after a scene reload it reads the new GameManager instead
    /// of one held from an earlier scene.
    /// </summary>
    static GameManager Manager => GameManager.GMInstance;

    [Fact]
    public void MenuOpensOnFrontScreenOrOnLevelSelectAfterNext()
    {
        Open();
        Assert.True(Shown("Front") && !Shown("SelectLevel"));
        // Opening again reloads scene 0 with IsNext 1 in the same test.
        Open(isNext: 1);
        Assert.True(Shown("SelectLevel") && !Shown("Front"));
    }

    [Fact]
    public void PlayAndBackSwitchScreens()
    {
        Open();
        Run("click Play");
        Assert.True(Shown("SelectLevel") && !Shown("Front"));
        Run("click Back");
        Assert.True(Shown("Front") && !Shown("SelectLevel"));
    }

    [Fact]
    public void SoundOffMutesAndTheGameSceneHonoursIt()
    {
        Open();
        Run("click SoundOffB");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown("SoundOnB") && Shown("SoundOfff") && !Shown("SoundOffB") && !Shown("SoundOnn"));
        // No ButtonSound line during a whole level shows that the game scene reads the stored
        // sound value 1, and SoundOnB still shown after Home shows that the menu reads it too.
        Assert.DoesNotContain("sound: ButtonSound", PlayLevel(1, "click Pause", "click Home"));
        Assert.True(Shown("SoundOnB"));
        Run("click SoundOnB");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Shown("SoundOffB") && Shown("SoundOnn"));
    }

    [Fact]
    public void LevelSelectShowsUnlockedLevelsAndLocksTheRest()
    {
        Open(unlockLevel: 2);
        Run("click Play");
        // UnlockLevel 2 unlocks levels up to 3: Level3 appears without its lock, while Level4 is
        // replaced by Lock4.
        Assert.True(Shown("Level3") && !Shown("Lock3") && Shown("Lock4") && !Shown("Level4"));
        // Clicking a hidden button only prints a complaint and loads nothing.
        Assert.Contains("no active button Level4", Run("click Level4"));
    }

    [Fact]
    public void ChoosingALevelStoresItAndLoadsTheGameScene()
    {
        Open(unlockLevel: 2);
        Assert.Contains("scene: 1", Run("click Play", "click Level3"));
        // The stored number is zero-based: Level3 stores 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LoadLevelNo"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartsWithTheIntroCameraThenThePlayerAndEnemy()
    {
        Open(unlockLevel: 2);
        Run("click Play", "click Level3", "wait 15.9");
        // Level 3 turns on only Levels[2], and until the intro ends the camera stays at
        // CamAnimPos[2].
        Assert.Equal(new[] { Manager.Levels[2] }, Manager.Levels.Where(level => level.activeInHierarchy));
        Assert.Equal(Manager.CamAnimPos[2].position, Manager.StartCam.transform.position);
        Assert.DoesNotContain("enemy:", Program.Screen());
        Run("wait 0.2");
        // The screen must list the PlayerCam view immediately followed by an enemy line.
        Assert.Contains("view: PlayerCam\nenemy:", Program.Screen());
        Assert.True(Shown("Pause") && Shown("PlayerWalk") && !Shown("LeaveHouseText"));
        // LeaveHouseText appears within 2 s of the level starting and is gone 2.5 s later.
        Run("wait 2");
        Assert.True(Shown("LeaveHouseText"));
        Run("wait 2.5");
        Assert.False(Shown("LeaveHouseText"));
    }

    [Fact]
    public void LookingAtThingsShowsTheirPrompts()
    {
        Open();
        // The distances sit inside each prompt's window; PromptsShowOnlyWithinTheirDistanceWindows
        // shows that 1.9 for the drawer and 1.4 for the hammer are too close.
        PlayLevel(1, "stand Drawer 2.2");
        Assert.True(Shown("OpenObject"));
        Run("stand Hammer 1.6");
        Assert.True(Shown("PickUp") && Shown("Ring") && Shown("AllObjectName \"Hammer\""));
        Run("stand Floor 3");
        Assert.False(Shown("OpenObject") || Shown("PickUp") || Shown("Ring") || Shown("AllObjectName"));
        Run("stand Cupboard 2.2");
        // Without the locker key the cupboard shows a hint in place of the open prompt.
        Assert.True(Shown("HintText \"Find Locker Key To Unlock Locker\"") && !Shown("OpenObject"));
        Run("stand Car 2.2");
        Assert.False(Shown("OpenObject"));
        // Holding the hammer does not open the car; only the CarKey brings its prompt.
        Run("stand Hammer 1.6", "click PickUp", "stand Car 2.2");
        Assert.False(Shown("OpenObject"));
        Run("stand CarKey 1.6", "click PickUp", "stand Car 2.2");
        Assert.True(Shown("OpenObject"));
    }

    [Fact]
    public void DoorsOpenAndClose()
    {
        Open();
        PlayLevel(1, "stand RoomDoor 2", "click OpenObject");
        ObjectOpenClose door = Get<ObjectOpenClose>("RoomDoor");
        Assert.True(door.IsOpen);
        Assert.Contains("anim: RoomDoor Close=true", Run("click OpenObject"));
        Assert.False(door.IsOpen);
    }

    [Fact]
    public void ToolNearItsLockBreaksItAndShowsTheNextHint()
    {
        Open();
        // Dropping the hammer 2 away from its lock breaks lock 0: DoorUnlock becomes 1, the lock's
        // body stops being kinematic, and the hammer leaves AllObj, so only Code remains.
        PlayLevel(1, "stand Hammer 1.6", "click PickUp", "stand Hammer 2", "click Drop");
        Assert.Equal(1, Manager.DoorUnlock);
        Assert.False(Manager.Locks[0].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(new[] { "Code" }, Manager.AllObj.Select(tool => tool.name));
        Run("wait 2");
        Assert.True(Shown("HintText \"Find Code To Unlock Door\""));
        // A second drop leaves DoorUnlock at 1, so the broken lock does not count again.
        Run("stand Hammer 1.6", "click PickUp", "stand Hammer 2", "click Drop");
        Assert.Equal(1, Manager.DoorUnlock);
    }

    [Fact]
    public void KeysOpenTheLockerAndTheCar()
    {
        Open();
        PlayLevel(1, "stand Locker 1.6", "click PickUp", "stand Cupboard 2.2", "click OpenObject");
        Assert.True(Get<ObjectOpenClose>("Cupboard").IsOpen);
        // Opening the cupboard uses the locker key, so LockerKey is false afterwards.
        Assert.False(Manager.LockerKey);
        Run("stand CarKey 1.6", "click PickUp", "stand Car 2.2", "click OpenObject", "wait 1");
        Assert.Contains("view: CarCam", Program.Screen());
        Assert.True(Manager.UnlockTheDoor);
    }

    [Fact]
    public void HideUnderTheBedAndComeOut()
    {
        Open();
        PlayLevel(1, "stand Bed 0.5");
        Assert.True(Shown("BadDown"));
        Run("click BadDown");
        Assert.Equal(9, Manager.Player.layer);
        Assert.True(Shown("BadUp") && !Shown("BadDown") && !Shown("PlayerWalk"));
        Run("click BadUp");
        Assert.Equal(8, Manager.Player.layer);
        Assert.True(Shown("BadDown") && !Shown("BadUp") && Shown("PlayerWalk"));
        // Coming out of hiding puts the player's first child at the position of its second.
        Assert.Equal(Manager.Player.transform.GetChild(1).position, Manager.Player.transform.GetChild(0).position);
        Run("move RoomDoor Bed", "stand Bed 0.5", "click BadDown");
        Assert.Equal(9, Manager.Player.layer);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Open(unlockLevel: 2);
        PlayLevel(3, "click Pause");
        Assert.Contains("paused", Program.Screen());
        Run("click Resume");
        Assert.DoesNotContain("paused", Program.Screen());
        Run("click Pause");
        // Restart reloads scene 1 on the same level and sets time running again, though the game
        // was paused.
        Assert.Contains("scene: 1", Run("click Restart"));
        Assert.True(Manager.Levels[2].activeInHierarchy && Time.timeScale == 1);
        Run("wait 16.1", "click Pause", "click Home");
        Assert.True(Application.loadedLevel == 0 && Shown("Front") && Time.timeScale == 1);
    }

    [Fact]
    public void NoiseBringsTheEnemyWhichAttacksUntilGameOver()
    {
        Open();
        // A drop with no "stand" near the lock only makes noise: the chase starts, DoorUnlock
        // stays 0 and the lock stays kinematic.
        PlayLevel(1, "stand Hammer 1.6", "click PickUp", "click Drop", "wait 1");
        Assert.True(Manager.IsChase);
        Assert.Equal(0, Manager.DoorUnlock);
        Assert.True(Manager.Locks[0].GetComponent<Rigidbody>().isKinematic);
        // Over 12 s of chasing the attack sound must play exactly once.
        Assert.Single(Run("wait 12").Split('\n'), line => line == "sound: GrannyAttack");
        Assert.True(Shown("GameOver") && Shown("Blood") && !Shown("Pause"));
        Assert.Contains("view: AttackCam\npaused", Program.Screen());
    }

    [Fact]
    public void HiddenPlayerIsGivenUp()
    {
        Open();
        // Hiding under the bed during a chase ends it without game over, and the enemy turns to
        // one of its own targets.
        PlayLevel(1, "stand Hammer 1.6", "click PickUp", "click Drop", "stand Bed 0.5", "click BadDown", "wait 12");
        GrannyTarget enemy = Object.FindObjectsOfType<GrannyTarget>()[0];
        Assert.False(Manager.IsChase || Manager.IsGameOver);
        Assert.Contains(enemy.SelectedTarget, enemy.Targets);
        Assert.False(Shown("Blood") || Shown("GameOver"));
    }

    [Fact]
    public void EscapeThroughTheMainDoorWinsAndUnlocksTheNextLevel()
    {
        Open();
        // Two tools break two locks, then the main door opens and the player walks to the exit,
        // the full route of level 1.
        string printed = PlayLevel(1, "stand Hammer 1.6", "click PickUp", "stand Hammer 2", "click Drop", "wait 1",
            "stand Code 1.6", "click PickUp", "stand Code 2", "click Drop", "wait 2.1",
            "stand MainDoor 2.2", "click OpenObject", "move Player Exit", "wait 1.1");
        // Guard prints "error:" for every script exception, so this checks that no script threw
        // along the route.
        Assert.DoesNotContain("error:", printed);
        Assert.True(Shown("WinI") && Shown("Next"));
        // Beating level 1 with UnlockLevel 0 raises it to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        Run("click Next");
        Assert.True(Shown("SelectLevel") && Shown("Level2"));
    }

    [Fact]
    public void WindSoundsAfterFiveSecondsThenEveryTen()
    {
        Open();
        // The cumulative waits 4.9, 5.1, 14.9 and 15.1 s bracket a first wind sound at 5 s and the
        // next one 10 s later.
        Assert.DoesNotContain("sound: Wind", Run("wait 4.9"));
        Assert.Contains("sound: Wind", Run("wait 0.2"));
        Assert.DoesNotContain("sound: Wind", Run("wait 9.8"));
        Assert.Contains("sound: Wind", Run("wait 0.2"));
    }

    [Fact]
    public void WanderingEnemyLaughsAtItsTargetsAndOpensTheDoorOnItsPath()
    {
        Open();
        // 90 s of play with no input lets the wandering enemy reach its targets and pass the
        // RoomDoor without starting a chase.
        Assert.Contains("sound: Laugh", PlayLevel(1, "wait 90"));
        Assert.True(Get<ObjectOpenClose>("RoomDoor").IsOpen);
        Assert.False(Manager.IsChase);
    }

    [Fact]
    public void LevelOnGivesEachLevelItsLockSet()
    {
        Open(unlockLevel: 7);
        Run("click Play", "click Level1");
        // Assert.Same checks identity, so Locks must be the very list object of that level's set,
        // not a copy.
        Assert.Same(Manager.Locks_Level_1, Manager.Locks);
        Assert.Same(Manager.AllObj_Level_1, Manager.AllObj);
        Assert.True(Manager.Locks.All(found => found.activeInHierarchy));
        Open(unlockLevel: 7);
        Run("click Play", "click Level7");
        // Level 7 reuses the lock and tool sets of Level 5's fields.
        Assert.Same(Manager.Locks_Level_5, Manager.Locks);
        Assert.Same(Manager.AllObj_Level_5, Manager.AllObj);
        Assert.True(Manager.Locks.All(found => found.activeInHierarchy));
        Open(unlockLevel: 7);
        Run("click Play", "click Level5");
        // Level 5 gets no locks or tools at all, and its SelectedCount is 0.
        Assert.Empty(Manager.Locks);
        Assert.Empty(Manager.AllObj);
        Assert.Equal(0, Manager.SelectedCount);
    }

    [Fact]
    public void UnlockLevelRisesOnlyWhenTheNewestLevelIsBeaten()
    {
        Open(unlockLevel: 4);
        // With UnlockLevel 4, level 5 is the newest, and beating it raises the value to 5; since
        // level 5 has no locks, the main door opens at once.
        PlayLevel(5, "stand MainDoor 2.2", "click OpenObject", "move Player Exit", "wait 1.1");
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockLevel"));
        Run("click Home");
        PlayLevel(5, "stand CarKey 1.6", "click PickUp", "stand Car 2.2", "click OpenObject", "wait 1", "move Car Exit", "wait 1.1");
        Assert.True(Shown("WinI"));
        // Beating level 5 again, this time by car, leaves UnlockLevel at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void PromptsShowOnlyWithinTheirDistanceWindows()
    {
        Open();
        PlayLevel(1, "stand Drawer 1.9");
        Assert.False(Shown("OpenObject"));
        Run("stand Hammer 1.4");
        Assert.False(Shown("PickUp"));
        Run("stand MainDoor 2.2");
        // While level 1's locks are intact, the main door shows no prompt at 2.2 and stays locked.
        Assert.False(Shown("OpenObject") || Manager.UnlockTheDoor);
    }
}
