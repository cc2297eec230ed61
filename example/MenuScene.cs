// The menu scene, build index 0: only the objects that Play and LockUnlockScript use.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene: a canvas holding LockUnlockScript and the screens that Play switches
/// between. Play is wired to the buttons, with eight lock images and eight level buttons under
/// SelectLevel, and the Loading image hidden.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        GameObject menu = Parts.Make("Menu", null);
        menu.AddComponent<Canvas>();
        LockUnlockScript levels = menu.AddComponent<LockUnlockScript>();
        Play play = Parts.Make<Play>("Play", null);
        play.gameObject.AddComponent<AudioSource>();
        play.ButtonSound = Parts.Clip("ButtonSound");
        play.BG = Parts.Make<Image>("BG", menu.transform);
        play.Front = Parts.Make<Image>("Front", menu.transform);
        Parts.MakeButton("Play", play.Front.transform, play.play);
        play.SelectLevel = Parts.Make<Image>("SelectLevel", menu.transform);
        Parts.MakeButton("Back", play.SelectLevel.transform, play.Back);
        levels.Lock = Parts.Make("Locks", play.SelectLevel.transform);
        levels.Unlock = Parts.Make("Levels", play.SelectLevel.transform);
        for (int i = 0; i < 8; i++)
        {
            // Lock1 to Lock8 go under Locks, one per level.
            Parts.Make<Image>("Lock" + (i + 1), levels.Lock.transform);
        }
        for (int i = 0; i < 8; i++)
        {
            // A copy is taken each pass because the loop variable is shared by every closure;
            // without the copy, all eight buttons would call LoadLevel(8).
            int levelNo = i;
            Parts.MakeButton("Level" + (i + 1), levels.Unlock.transform, () => play.LoadLevel(levelNo));
        }
        play.Loading = Parts.Make<Image>("Loading", menu.transform);
        play.SoundOnB = Parts.MakeButton("SoundOnB", menu.transform, play.SoundOff);
        play.SoundOffB = Parts.MakeButton("SoundOffB", menu.transform, play.SoundOn);
        // A null click adds no listener, so these two buttons do nothing when clicked.
        play.SoundOnn = Parts.MakeButton("SoundOnn", menu.transform, null);
        play.SoundOfff = Parts.MakeButton("SoundOfff", menu.transform, null);
        play.bg = Parts.Make<AudioSource>("bg", null);
        play.wind = Parts.Wind("wind");
        Parts.Hide(play.Loading);
    }
}
