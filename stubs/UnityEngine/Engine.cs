// Stand-in for the Unity player: build scenes, object lists and the frame loop; only the example and tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    const double FrameTime = 1.0 / 60.0;
    const double Epsilon = 1e-6;

    sealed class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<SceneData> scenes = new List<SceneData>();
    internal static readonly Dictionary<int, (string name, Action build)> registry = new Dictionary<int, (string name, Action build)>();
    static readonly List<(SceneData scene, LoadSceneMode mode)> loads = new List<(SceneData scene, LoadSceneMode mode)>();
    static readonly List<Invocation> invokes = new List<Invocation>();
    static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly SceneData prefabs = new SceneData(-1, "Prefabs");
    static SceneData building;
    static bool makingPrefab;
    static double fixedTimeOwed;
    internal static int frame;
    internal static bool inFixedStep;

    // Registers a build scene; every GameObject created while build() runs belongs to that scene.
    public static void RegisterScene(int buildIndex, string name, Action build)
    {
        registry[buildIndex] = (name, build);
    }

    // A GameObject outside every scene: no messages, and no Find finds it. Objects parented under it join it.
    public static GameObject CreatePrefab(string name)
    {
        makingPrefab = true;
        try { return new GameObject(name); }
        finally { makingPrefab = false; }
    }

    // Loads build scene 0 at once, as the player does at launch: builds it, then Awake, then Start.
    public static void LoadFirstScene()
    {
        QueueLoad(0, LoadSceneMode.Single);
        ApplyLoads();
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
            Frame();
    }

    // Down for the next frame, up the frame after.
    public static void PressKey(KeyCode key) { Input.Press(key); }

    public static void Quit()
    {
        foreach (MonoBehaviour m in Behaviours(false))
            if (m.awoken)
                Messages.Call(m, "OnApplicationQuit");
    }

    public static void Reset()
    {
        foreach (GameObject go in objects)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
        }
        foreach (IList list in new IList[] { objects, scenes, loads, invokes, coroutines })
            list.Clear();
        registry.Clear();
        building = null;
        fixedTimeOwed = 0;
        frame = 0;
        Time.Reset();
        Input.Reset();
        Physics2D.Reset();
        Physics.Reset();
    }

    static void Frame()
    {
        frame++;
        Time.Advance(FrameTime);
        Input.NewFrame();
        RunPendingStarts();
        if (Time.timeScale > 0f && Time.fixedDeltaTime > 0f)
        {
            fixedTimeOwed += Time.frameDelta;
            while (Time.fixedDeltaTime > 0f && fixedTimeOwed >= Time.fixedDeltaTime - Epsilon)
            {
                float step = Time.fixedDeltaTime;
                fixedTimeOwed -= step;
                inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics2D.Step(step);
                    Physics.Step();
                }
                finally { inFixedStep = false; }
                Input.FixedStepDone();
            }
        }
        RunPendingStarts();
        CallAll("Update");
        StepCoroutines();
        StepInvokes();
        ApplyLoads();
    }

    internal static bool IsLive(GameObject go) { return !go.destroyed && go.sceneData != null && go.sceneData.loaded; }

    // The live objects that are active in the hierarchy: what Find, FindObjectsOfType, Camera.main and physics see.
    internal static IEnumerable<GameObject> ActiveObjects()
    {
        foreach (GameObject go in objects)
            if (IsLive(go) && go.activeInHierarchy)
                yield return go;
    }

    // The enabled components of type T on active objects whose layer is in the mask.
    internal static List<T> Enabled<T>(int layerMask) where T : Behaviour
    {
        var list = new List<T>();
        foreach (GameObject go in ActiveObjects())
            if ((layerMask & (1 << go.layer)) != 0)
                foreach (Component c in go.components)
                    if (c is T t && t.enabled)
                        list.Add(t);
        return list;
    }

    // A key for a pair of colliders, the same in either order; Physics and Physics2D keep the pairs that touch.
    internal static long PairKey(Object a, Object b)
    {
        int x = a.GetInstanceID(), y = b.GetInstanceID();
        return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
    }

    // Drops a disabled collider's pairs, so that it enters again once enabled.
    internal static void ForgetPairs(HashSet<long> pairs, Object collider)
    {
        long id = (uint)collider.GetInstanceID();
        pairs.RemoveWhere(k => (k >> 32) == id || (k & 0xffffffffL) == id);
    }

    // MonoBehaviours of live objects (active ones only when activeOnly), taken as a snapshot.
    static List<MonoBehaviour> Behaviours(bool activeOnly)
    {
        var list = new List<MonoBehaviour>();
        foreach (GameObject go in activeOnly ? ActiveObjects() : objects.FindAll(IsLive))
            foreach (Component c in go.components)
                if (c is MonoBehaviour m)
                    list.Add(m);
        return list;
    }

    // Checked again per script: an earlier one may have deactivated its object or disabled it.
    static void CallAll(string message)
    {
        foreach (MonoBehaviour m in Behaviours(true))
            if (m.started && m.enabled && m.go.activeInHierarchy)
                Messages.Call(m, message);
    }

    static void RunPendingStarts()
    {
        foreach (MonoBehaviour m in Behaviours(true))
            if (m.awoken && !m.started && m.enabled && m.go.activeInHierarchy)
            {
                m.started = true;
                Messages.Call(m, "Start");
            }
    }

    internal static void Register(GameObject go)
    {
        go.sceneData = SceneForNew();
        objects.Add(go);
    }

    // Where a new object goes: the prefab being made, the scene being built, else the active (first loaded) scene.
    internal static SceneData SceneForNew()
    {
        if (makingPrefab)
            return prefabs;
        if (building != null)
            return building;
        foreach (SceneData s in scenes)
            if (s.loaded)
                return s;
        var untitled = new SceneData(-1, "");
        untitled.loaded = true;
        scenes.Insert(0, untitled);
        return untitled;
    }

    internal static void MoveToScene(GameObject go, SceneData scene)
    {
        go.sceneData = scene;
        foreach (Transform child in go.transform.children)
            MoveToScene(child.gameObject, scene);
    }

    internal static void ActiveChanged(GameObject go, bool wasLiveAndActive)
    {
        bool now = IsLive(go) && go.activeInHierarchy;
        if (now && !wasLiveAndActive)
            WakeTree(go);
        if (!now && wasLiveAndActive)
            foreach (Coroutine co in coroutines)
                if (!co.owner.go.activeInHierarchy)
                    co.done = true;
    }

    internal static void Wake(MonoBehaviour m)
    {
        if (m.awoken)
            return;
        m.awoken = true;
        Messages.Call(m, "Awake");
    }

    internal static void WakeTree(GameObject go)
    {
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour m && !m.destroyed && IsLive(go) && go.activeInHierarchy)
                Wake(m);
            else if (c is AudioSource source && source.playOnAwake)
                source.Play();
        foreach (Transform child in go.transform.children.ToArray())
            if (IsLive(child.gameObject) && child.gameObject.activeInHierarchy)
                WakeTree(child.gameObject);
    }

    internal static void QueueLoad(int index, LoadSceneMode mode)
    {
        if (!registry.ContainsKey(index))
        {
            Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered.");
            return;
        }
        var scene = new SceneData(index, registry[index].name);
        // An additive scene is listed at once, not yet loaded, as Unity lists a scene that is loading.
        if (mode == LoadSceneMode.Additive)
            scenes.Add(scene);
        loads.Add((scene, mode));
    }

    // Applies the queued loads in call order, then wakes the new scenes' objects and starts them.
    static void ApplyLoads()
    {
        if (loads.Count == 0)
            return;
        var fresh = new List<SceneData>();
        while (loads.Count > 0)
        {
            var (scene, mode) = loads[0];
            loads.RemoveAt(0);
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in scenes.ToArray())
                    if (old.loaded)
                        Unload(old);
                fresh.RemoveAll(s => !s.loaded);
                scenes.Insert(0, scene);
            }
            building = scene;
            try { registry[scene.buildIndex].build(); }
            catch (Exception e) { Messages.Report(e, "building scene " + scene.name); }
            finally { building = null; }
            scene.loaded = true;
            fresh.Add(scene);
        }
        foreach (SceneData scene in fresh)
            foreach (GameObject go in objects.ToArray())
                if (go.sceneData == scene && go.transform.parent == null && IsLive(go) && go.activeInHierarchy)
                    WakeTree(go);
        RunPendingStarts();
    }

    static void Unload(SceneData scene)
    {
        scene.loaded = false;
        scenes.Remove(scene);
        foreach (GameObject go in objects.ToArray())
            if (go.sceneData == scene && go.transform.parent == null)
                DestroyTree(go);
        objects.RemoveAll(g => g.destroyed);
    }

    // Only a scene unload destroys objects: the whole tree, with OnDestroy for the scripts that woke.
    static void DestroyTree(GameObject go)
    {
        foreach (Transform child in go.transform.children.ToArray())
            DestroyTree(child.gameObject);
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour m && m.awoken)
                Messages.Call(m, "OnDestroy");
        foreach (Component c in go.components)
            c.destroyed = true;
        go.destroyed = true;
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine == null)
            return null;
        if (!owner.go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var co = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(co);
        Advance(co);
        return co;
    }

    // Runs the coroutine to its next yield and notes what it waits for.
    static void Advance(Coroutine co)
    {
        bool more;
        try { more = co.routine.MoveNext(); }
        catch (Exception e)
        {
            Messages.Report(e, co.owner.GetType().Name + " coroutine");
            more = false;
        }
        if (!more)
        {
            co.done = true;
            return;
        }
        object yielded = co.routine.Current;
        co.resumeFrame = frame + 1;
        co.resumeUnscaled = yielded is WaitForSecondsRealtime real ? Time.unscaledTimeD + real.waitTime : 0;
    }

    static void StepCoroutines()
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.done)
                continue;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
                co.done = true;
            else if (frame >= co.resumeFrame && Time.unscaledTimeD >= co.resumeUnscaled - Epsilon)
                Advance(co);
        }
        coroutines.RemoveAll(c => c.done);
    }

    internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
    {
        invokes.Add(new Invocation { owner = owner, method = method, due = Time.timeD + delay });
    }

    internal static void CancelInvoke(MonoBehaviour owner, string method)
    {
        invokes.RemoveAll(p => ReferenceEquals(p.owner, owner) && p.method == method);
    }

    static void StepInvokes()
    {
        foreach (Invocation p in invokes.ToArray())
        {
            if (!invokes.Contains(p))
                continue;
            if (p.owner.destroyed)
                invokes.Remove(p);
            else if (Time.timeD >= p.due - Epsilon)
            {
                invokes.Remove(p);
                if (!Messages.Call(p.owner, p.method))
                    Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
            }
        }
    }
}
