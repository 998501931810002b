// Stand-in for the Unity player around the scripts (not a Unity API): the host driver that loads scenes, steps frames and feeds input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
    static int pendingLoad = -1;
    static GameObject pointed, hover, down;
    static bool pendingDown, pendingUp;
    internal static GameObject uiUnder;
    internal static InputField focused;

    public static List<string> Log { get; } = new List<string>();
    public static bool Echo { get; set; }
    public static string ActiveScene { get; private set; } = "";

    internal static void AddLog(string line)
    {
        Log.Add(line);
        if (Echo) Console.WriteLine(line);
    }

    /// <summary>Fresh world: every object (DontDestroyOnLoad ones and prefabs too), the scripts' static fields, scenes, time, input, ads, PlayerPrefs cache and log.</summary>
    public static void Reset()
    {
        Unload(true);
        Engine.Clear();
        scenes.Clear(); asyncOps.Clear(); pendingLoad = -1; ActiveScene = "";
        Input.Clear();
        pointed = hover = down = uiUnder = null; focused = null; pendingDown = pendingUp = false;
        EventSystem.current = null;
        Advertisement.isInitialized = false;
        GoogleMobileAds.Api.InterstitialAd.offline = false;
        PlayerPrefs.Clear();
        Resources.Clear();
        Graphic.fading.Clear();
        UnityEngine.Random.rng = new System.Random(12345);
        Log.Clear();
    }

    public static void SetDataFolder(string dir)
    {
        Application.folder = dir;
        System.IO.Directory.CreateDirectory(Application.dataPath);
        System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        PlayerPrefs.Load();
    }

    public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

    public static void LoadScene(int buildIndex)
    {
        if (buildIndex < 0 || buildIndex >= scenes.Count) { Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: not registered."); return; }
        if (Engine.inFrame) pendingLoad = buildIndex; else DoLoad(buildIndex);
    }

    public static void LoadScene(string name)
    {
        int i = scenes.FindIndex(s => s.name == name);
        if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); else LoadScene(i);
    }

    internal static AsyncOperation LoadSceneAsync(string name)
    {
        int i = scenes.FindIndex(s => s.name == name);
        if (i < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); return null; }
        var op = new AsyncOperation { scene = i };
        asyncOps.Add(op);
        return op;
    }

    static void Unload(bool all)
    {
        foreach (var g in Engine.objects.ToArray())
            if (!g.destroyed && g.transform.parentT == null && (all || !(g.prefab || g.keep))) Engine.DestroyNow(g);
        focused = null;
    }

    static void DoLoad(int index)
    {
        Unload(false);
        ActiveScene = scenes[index].name;
        var list = Engine.buildList = new List<Component>();
        Engine.building = true;
        try { scenes[index].build?.Invoke(); }
        finally { Engine.building = false; Engine.buildList = null; }
        foreach (var c in list)
            if (c is Behaviour b && !b.destroyed && b.go.activeInHierarchy) Engine.Activate(b);
        Engine.Compact();
    }

    /// <summary>A GameObject in no scene (and so is everything parented under it): never found or updated, only instantiated.</summary>
    public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

    public static void Frame(float dt = 0.02f)
    {
        Engine.inFrame = true;
        try
        {
            Engine.frame++;
            Engine.dt = dt;
            Engine.time += dt;
            Engine.RunStarts();
            MouseEvents();
            Engine.RunUpdates(false);
            Engine.RunInvokes();
            Engine.RunCoroutines();
            Graphic.StepFades(dt);
            Engine.RunUpdates(true);
            Engine.ProcessDestroys();
            while (true)
            {
                int i = pendingLoad;
                pendingLoad = -1;
                if (i < 0)
                {
                    var op = asyncOps.Find(o => o.allowSceneActivation);
                    if (op == null) break;
                    asyncOps.Remove(op);
                    op.isDone = true;
                    i = op.scene;
                }
                DoLoad(i);
            }
            Engine.Compact();
            Input.EndFrame();
        }
        finally { Engine.inFrame = false; }
    }

    public static void Run(float seconds, float dt = 0.1f)
    {
        double end = Engine.time + seconds;
        while (Engine.time < end - 1e-6) Frame((float)Math.Min(dt, end - Engine.time));
    }

    public static void PressKey(KeyCode k) => Input.down.Add(k);
    public static void HoldKey(KeyCode k, bool held) { if (held) Input.held.Add(k); else Input.held.Remove(k); }
    public static void SetPointer(Vector3 screenPos) => Input.mousePosition = screenPos;

    /// <summary>Fingers on the screen (screen positions) from the next frame on, none lifts them all; each one's deltaPosition is its move since the last call, and it holds still after that frame.</summary>
    public static void SetTouches(params Vector2[] positions)
    {
        var old = Input.touches;
        var now = new Touch[positions.Length];
        for (int i = 0; i < now.Length; i++)
            now[i] = new Touch { position = positions[i], deltaPosition = i < old.Length ? positions[i] - old[i].position : Vector2.zero };
        Input.touches = now;
    }

    static bool Hit(GameObject g)
    {
        if (g == null || !g.activeInHierarchy) return false;
        foreach (var c in g.comps) if (c is Collider2D col && !col.destroyed && col.enabled) return true;
        return false;
    }

    static void Send(GameObject g, int message)
    {
        foreach (var c in g.comps.ToArray())
            if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, mb.info.Mouse[message]);
    }

    /// <summary>OnMouse* messages for this frame, as Unity sends them for the collider under the pointer.</summary>
    static void MouseEvents()
    {
        var under = Hit(pointed) ? pointed : null;
        if (under != hover)
        {
            if (hover != null) Send(hover, 4);
            hover = under;
            if (under != null) Send(under, 0);
        }
        if (pendingDown)
        {
            pendingDown = false;
            down = under;
            if (under != null) Send(under, 1);
        }
        if (pendingUp)
        {
            pendingUp = false;
            var d = down;
            down = null;
            if (d != null) Send(d, 3);
            if (hover != null) Send(hover, 4);
            hover = pointed = null;
        }
        else if (hover != null) Send(hover, 2);
    }

    static void PointAt(GameObject go)
    {
        var cam = Camera.main;
        if (go != null && cam != null) Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
        pointed = go;
        uiUnder = null;
    }

    /// <summary>Pointer onto go and button held: next frame OnMouseEnter/OnMouseDown, then OnMouseOver each frame. Clears the UI selection as a tap on the world does.</summary>
    public static void Press(GameObject go)
    {
        PointAt(go);
        Unfocus();
        if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = null;
        Input.mouseHeld = true;
        pendingDown = true;
    }

    public static void MoveTo(GameObject go) => PointAt(go);

    public static void Release()
    {
        Input.mouseHeld = false;
        Input.mouseUp = true;
        pendingUp = true;
    }

    public static void Tap(GameObject go) { Press(go); Frame(); Release(); Frame(); }

    public static void LongPress(GameObject go, float seconds) { Press(go); Run(seconds); }

    /// <summary>Clicks an active, enabled and interactable Button: selects it, puts the pointer over UI on it, invokes onClick.</summary>
    public static bool TapButton(GameObject buttonGo)
    {
        if (buttonGo == null || !buttonGo.activeInHierarchy) return false;
        var b = buttonGo.GetComponent<Button>();
        if (b == null || !b.enabled || !b.interactable) return false;
        Unfocus();
        if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = buttonGo;
        uiUnder = buttonGo;
        try { b.onClick.Invoke(); } catch (Exception e) { Engine.LogException(e); }
        // Unity handles a click inside a frame and destroys at that frame's end, before any later Invoke.
        if (!Engine.inFrame) { Engine.ProcessDestroys(); Engine.Compact(); }
        return true;
    }

    /// <summary>Focuses the field (isFocused until the next tap elsewhere, which raises onEndEdit), sets text and raises onValueChanged.</summary>
    public static void Type(InputField field, string text)
    {
        if (field == null || !field.interactable) return;
        if (!ReferenceEquals(focused, field)) Unfocus();
        focused = field;
        if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = field.gameObject;
        uiUnder = field.gameObject;
        field.text = text;
        try { field.onValueChanged.Invoke(text); } catch (Exception e) { Engine.LogException(e); }
    }

    static void Unfocus()
    {
        var f = focused;
        focused = null;
        if (f == null) return;
        try { f.onEndEdit.Invoke(f.text); } catch (Exception e) { Engine.LogException(e); }
    }
}
