// Stand-in for Unity's engine core (UnityEngine): objects, components, transforms; Engine is the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.InputSystem;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Only GameObjects can be destroyed in this stub, because the cast throws for a component;
    /// Unity's Destroy also removes a single component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    public static T FindObjectOfType<T>() where T : Object =>
        Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

    // References to the original's own parts are pointed at the copy's.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<Object, Object>();
        var copy = Copy(original, null, copies);
        foreach (var component in copies.Values.OfType<MonoBehaviour>())
            for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var field in type.GetFields(Engine.Members | BindingFlags.DeclaredOnly))
                    if (field.GetValue(component) is Object part && copies.TryGetValue(part, out var own))
                        field.SetValue(component, own);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Wake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
    {
        var go = (GameObject)original.MemberwiseClone();
        copies[original] = go;
        go.components = original.components.Select(c => {
            var component = (Component)c.MemberwiseClone();
            component.gameObject = go;
            return (Component)(copies[c] = component);
        }).ToList();
        go.transform = (Transform)copies[original.transform];
        go.transform.children = new List<Transform>();
        go.transform.parent = parent;
        parent?.children.Add(go.transform);
        Engine.objects.Add(go);
        foreach (var child in original.transform.children)
            Copy(child.gameObject, go.transform, copies);
        return go;
    }
}

public class GameObject : Object
{
    public Transform transform;
    internal List<Component> components = new List<Component>();
    internal bool inScene;

    public GameObject(string name = "GameObject", params Type[] components)
    {
        this.name = name;
        Engine.objects.Add(this);
        AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        foreach (var type in components.Where(t => t != typeof(RectTransform)))
            AddComponent(type);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (component is Transform t)
            transform = t;
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        activeSelf = value;
        Engine.Refresh(this);
    }
}

public class Component : Object
{
    internal bool woke, on, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

// Parents' rotation and scale are left out.
public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
    public Transform parent { get; internal set; }

    public Vector3 position {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Quaternion localRotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }
    public Quaternion rotation { get => localRotation; set => localRotation = value; }

    public void SetParent(Transform newParent)
    {
        var world = position;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = world;
    }
}

public class RectTransform : Transform
{
    /// <summary>
    /// Here anchoredPosition is just localPosition's x and y, with anchors and pivot ignored; in
    /// Unity it is measured from the anchor reference point.
    /// </summary>
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class ScriptableObject : Object
{
    /// <summary>
    /// Gives a plain new object without calling its Awake or OnEnable, which Unity's CreateInstance
    /// does call.
    /// </summary>
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public class SerializeField : Attribute { }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public static class Engine
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<GameObject> destroyed = new List<GameObject>();
    static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

    internal static List<GameObject> Tree(GameObject go) =>
        go.transform.children.SelectMany(child => Tree(child.gameObject)).Prepend(go).ToList();

    // Takes a template out of the scene.
    public static void Prefab(GameObject go) => Tree(go).ForEach(g => objects.Remove(g));

    internal static void Wake(GameObject go)
    {
        Tree(go).ForEach(g => g.inScene = true);
        Refresh(go);
    }

    internal static void Refresh(GameObject go)
    {
        foreach (var component in go.components.ToList()) {
            bool on = go.inScene && go.activeInHierarchy && (component as Behaviour)?.enabled != false;
            if (on && !component.woke) {
                component.woke = true;
                Call(component, "Awake");
            }
            if (on != component.on) {
                component.on = on;
                Call(component, on ? "OnEnable" : "OnDisable");
            }
        }
        foreach (var child in go.transform.children.ToList())
            Refresh(child.gameObject);
    }

    internal static void Remove(GameObject go)
    {
        var tree = Tree(go);
        tree.ForEach(g => g.inScene = false);
        Refresh(go);
        go.transform.parent?.children.Remove(go.transform);
        tree.ForEach(g => objects.Remove(g));
    }

    internal static void Load(Action build)
    {
        objects.Where(g => g.transform.parent == null).ToList().ForEach(Remove);
        destroyed.Clear();
        DOTween.tweens.Clear();
        _touching.Clear();
        build();
        objects.Where(g => g.transform.parent == null).ToList().ForEach(Wake);
    }

    static void Call(Component component, string method, params object[] args) =>
        component.GetType().GetMethod(method, Members)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);

    public static void Step(float seconds)
    {
        Time.unscaledDeltaTime = seconds;
        Time.deltaTime = seconds * Time.timeScale;
        var live = objects.SelectMany(g => g.components).ToList();
        foreach (var component in live.Where(c => c.on && !c.started)) {
            component.started = true;
            Call(component, "Start");
        }
        foreach (var component in live.Where(c => c.on && c.started))
            Call(component, "Update");
        DOTween.Update(Time.deltaTime);
        Touch();
        destroyed.ToList().ForEach(Remove);
        destroyed.Clear();
        if (Mouse.current != null)
            Mouse.current.delta.value = Vector2.zero;
    }

    static void Touch()
    {
        var colliders = objects.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.on && c.enabled).ToList();
        var touching = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    touching.Add((colliders[i], colliders[j]));
        // Only OnTriggerEnter2D is sent, once for each pair on its first frame of overlap and to
        // both sides; Unity also sends OnTriggerStay2D and OnTriggerExit2D, which this stub never
        // calls.
        foreach (var (a, b) in touching.Except(_touching).ToList())
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.on).ToList())
                    Call(script, "OnTriggerEnter2D", other);
        _touching = touching;
    }
}
