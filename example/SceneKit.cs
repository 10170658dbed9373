/*
 * Helpers that stand in for a scene file: Obj makes a named, tagged, parented object, Blank adds a
 * DOTweenAnimation to it, Script puts one script on a fresh object and With returns a component on
 * a blank. Fill walks a script's public instance fields declared in the game's own assembly and
 * gives each null one a new placeholder through Make, so a builder sets every shared or specific
 * reference first and calls Fill last. Music builds the audio object each scene starts with.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file would hold: objects, the scripts on them, and the inspector's references.
/// Every reference a builder leaves empty becomes a blank placeholder named after its field.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (tag != null) go.tag = tag;
        // The parent's space is used for the local values, so positions set afterwards are local.
        if (parent != null) go.transform.SetParent(parent, false);
        // The object is deactivated after parenting and tagging, so callers get it fully set up
        // whether it is shown or not.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A placeholder that carries the tween component most scripts ask of their objects.</summary>
    public static GameObject Blank(string name, bool active = true, params Type[] components)
    {
        GameObject go = Obj(name, null, null, active, components);
        // The check avoids a second DOTweenAnimation when the caller's components already include
        // one.
        if (go.GetComponent<DOTweenAnimation>() == null) go.AddComponent<DOTweenAnimation>();
        return go;
    }

    public static T Script<T>(string name) where T : MonoBehaviour
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static T With<T>(string name, bool active = true) where T : Component
    {
        GameObject go = Blank(name, active);
        // An existing component is reused, so With<DOTweenAnimation> returns the one Blank added.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static GameObject[] Blanks(string name, int count, bool active = true, params Type[] components)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++)
            all[i] = Blank(name + i, active, components);
        return all;
    }

    /// <summary>
    /// Fills every reference field of the script that is still empty: objects named in inactive
    /// start hidden, arrays get the sizes given, extras adds components to named objects.
    /// </summary>
    public static void Fill(MonoBehaviour script, Dictionary<string, int> sizes = null, ISet<string> inactive = null, Dictionary<string, Type[]> extras = null)
    {
        Assembly game = typeof(GameManager).Assembly;
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Value-type fields are never null, so they are skipped, as are fields a builder has
            // already set and fields declared outside the game's assembly.
            if (field.DeclaringType.Assembly != game || field.GetValue(script) != null) continue;
            bool active = inactive == null || !inactive.Contains(field.Name);
            // For an array, the same extra components go on every element.
            Type[] more = extras != null && extras.TryGetValue(field.Name, out Type[] e) ? e : new Type[0];
            Type type = field.FieldType;
            if (type.IsArray)
            {
                // An array with no size given becomes empty, not null.
                int count = sizes != null && sizes.TryGetValue(field.Name, out int n) ? n : 0;
                Array array = Array.CreateInstance(type.GetElementType(), count);
                for (int i = 0; i < count; i++)
                    array.SetValue(Make(type.GetElementType(), field.Name + i, active, more), i);
                field.SetValue(script, array);
            }
            else
            {
                object value = Make(type, field.Name, active, more);
                // Strings and other types Make doesn't know stay null.
                if (value != null) field.SetValue(script, value);
            }
        }
    }

    static object Make(Type type, string name, bool active, Type[] more)
    {
        if (type == typeof(GameObject)) return Blank(name, active, more);
        if (type == typeof(Transform)) return Obj(name, null, null, active).transform;
        if (type == typeof(Material)) return new Material { name = name };
        if (type == typeof(Mesh)) return new Mesh { name = name };
        if (type == typeof(Sprite)) return new Sprite { name = name };
        // Library components get a blank that carries them, reusing one the extras already added.
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly != typeof(GameManager).Assembly)
        {
            GameObject go = Blank(name, active, more);
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
        // A null reference to one of the game's own scripts can't be guessed, so it stops the
        // build.
        if (typeof(Component).IsAssignableFrom(type))
            throw new InvalidOperationException("A scene must wire the script reference " + name);
        return null;
    }

    static Component GetComponent(this GameObject go, Type type)
    {
        // A subclass counts as a match, so a component added through the extras satisfies a field
        // of its base type.
        foreach (Component c in go.GetComponents<Component>())
            if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    public static HashSet<string> Names(params string[] names)
    {
        return new HashSet<string>(names);
    }

    /// <summary>The object that every scene holds: the music and the effects player.</summary>
    public static void Music()
    {
        GameObject music = Obj("music", null, "music");
        AudioSource main = music.AddComponent<AudioSource>();
        music.AddComponent<BGMusicScript>();
        SoundMenager sounds = music.AddComponent<SoundMenager>();
        // Every public AudioSource field gets one: main1 uses the music object's own source, and
        // each other field gets a child named after it.
        foreach (FieldInfo field in typeof(SoundMenager).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(sounds, field.Name == "main1" ? main : Obj(field.Name, music.transform).AddComponent<AudioSource>());
        main.Play();
    }
}
