// Small helpers that build scene objects in code, wired as the Inspector would hold them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers that create GameObjects, components, buttons, colliders and clips in code, so the scene
/// builders can set fields just as the Inspector would. Each helper returns what it made, so calls
/// can be nested.
/// </summary>
public static class Parts
{
    public static GameObject Make(string name, Transform parent, Vector3 localPosition = default)
    {
        GameObject made = new GameObject(name);
        // The parent is set before localPosition, so the offset is taken in the parent's frame;
        // with a null parent the object is a root, and the offset is its world position.
        made.transform.SetParent(parent);
        made.transform.localPosition = localPosition;
        return made;
    }

    public static T Make<T>(string name, Transform parent, Vector3 localPosition = default) where T : Component, new()
    {
        // Returns the new component; the object itself is reached through its gameObject.
        return Make(name, parent, localPosition).AddComponent<T>();
    }

    public static Button MakeButton(string name, Transform parent, UnityAction click)
    {
        Button button = Make<Button>(name, parent);
        // A null click leaves the button with no listener.
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        return button;
    }

    public static BoxCollider Box(GameObject owner, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A blank placeholder clip named as the field that holds it.
    /// </summary>
    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static AudioSource Wind(string name)
    {
        // The source is placed on a root object and carries a WindSound holding a clip named Wind.
        AudioSource source = Make<AudioSource>(name, null);
        WindSound sound = source.gameObject.AddComponent<WindSound>();
        sound.Wind = Clip("Wind");
        sound.T = 10;
        return source;
    }

    public static void Hide(params Component[] parts)
    {
        foreach (Component part in parts)
        {
            // This deactivates the component's whole object, so its children drop out of
            // FindObjectsOfType too.
            part.gameObject.SetActive(false);
        }
    }
}
