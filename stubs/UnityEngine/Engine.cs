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

    sealed class Pending
    {
        public MonoBehaviour owner;
        public string method;
        public Object target;
        public double due;
        public int index;
        public LoadSceneMode mode;
        public SceneData slot;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<SceneData> scenes = new List<SceneData>();
    internal static readonly SortedDictionary<int, Tuple<string, Action>> registry = new SortedDictionary<int, Tuple<string, Action>>();
    static readonly List<Pending> loads = new List<Pending>();
    static readonly List<Pending> invokes = new List<Pending>();
    static readonly List<Pending> doomed = new List<Pending>();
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
        registry[buildIndex] = Tuple.Create(name, build);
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
        foreach (IList list in new IList[] { objects, scenes, loads, invokes, doomed, coroutines })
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
        foreach (Pending d in doomed.ToArray())
            if (Time.timeD >= d.due - Epsilon)
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        objects.RemoveAll(g => g.destroyed);
        ApplyLoads();
    }

    internal static bool IsLive(GameObject go) { return !go.destroyed && go.sceneData != null && go.sceneData.loaded; }

    // MonoBehaviours of live objects (active ones only when activeOnly), taken as a snapshot.
    static List<MonoBehaviour> Behaviours(bool activeOnly)
    {
        var list = new List<MonoBehaviour>();
        foreach (GameObject go in objects)
            if (IsLive(go) && (!activeOnly || go.activeInHierarchy))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m)
                        list.Add(m);
        return list;
    }

    static void CallAll(string message)
    {
        foreach (MonoBehaviour m in Behaviours(true))
            if (m.started && m.enabled && !m.destroyed && m.go.activeInHierarchy)
                Messages.Call(m, message);
    }

    static void RunPendingStarts()
    {
        foreach (MonoBehaviour m in Behaviours(true))
            if (m.awoken && !m.started && m.enabled && !m.destroyed && IsLive(m.go) && m.go.activeInHierarchy)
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
        var load = new Pending { index = index, mode = mode };
        // An additive scene is listed at once, not yet loaded, as Unity lists a scene that is loading.
        if (mode == LoadSceneMode.Additive)
        {
            load.slot = new SceneData(index, registry[index].Item1);
            scenes.Add(load.slot);
        }
        loads.Add(load);
    }

    // Applies the queued loads in call order, then wakes the new scenes' objects and starts them.
    static void ApplyLoads()
    {
        if (loads.Count == 0)
            return;
        var fresh = new List<SceneData>();
        while (loads.Count > 0)
        {
            Pending load = loads[0];
            loads.RemoveAt(0);
            SceneData scene = load.slot ?? new SceneData(load.index, registry[load.index].Item1);
            if (load.mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in scenes.ToArray())
                    if (old.loaded)
                        Unload(old);
                fresh.RemoveAll(s => !s.loaded);
                scenes.Insert(0, scene);
            }
            building = scene;
            try { registry[load.index].Item2(); }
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
                DestroyNow(go);
        objects.RemoveAll(g => g.destroyed);
    }

    internal static void QueueDestroy(Object target, float delay)
    {
        doomed.Add(new Pending { target = target, due = Time.timeD + delay });
    }

    internal static void DestroyNow(Object target)
    {
        if (target.destroyed)
            return;
        if (target is GameObject go)
            DestroyTree(go);
        else if (target is Transform)
            Debug.LogError("Can't destroy Transform component of '" + target.name + "'.");
        else if (target is Component c)
        {
            c.go.components.Remove(c);
            if (c is MonoBehaviour m && m.awoken)
                Messages.Call(m, "OnDestroy");
            c.destroyed = true;
        }
        else
            target.destroyed = true;
    }

    static void DestroyTree(GameObject go)
    {
        foreach (Transform child in go.transform.children.ToArray())
            DestroyTree(child.gameObject);
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour m && m.awoken)
                Messages.Call(m, "OnDestroy");
        Transform parent = go.transform.parentTf;
        if (parent != null)
            parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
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

    internal static void StopCoroutines(MonoBehaviour owner)
    {
        foreach (Coroutine co in coroutines)
            if (co.owner == owner)
                co.done = true;
    }

    internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
    {
        invokes.Add(new Pending { owner = owner, method = method, due = Time.timeD + delay });
    }

    internal static void CancelInvoke(MonoBehaviour owner, string method)
    {
        invokes.RemoveAll(p => ReferenceEquals(p.owner, owner) && (method == null || p.method == method));
    }

    static void StepInvokes()
    {
        foreach (Pending p in invokes.ToArray())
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
