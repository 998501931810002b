// Stand-in for iTween: MoveTo with the keys the scripts pass ("position", "time", "islocal", "easetype" linear), run as a component on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    Vector3 start, end;
    float duration, elapsed;
    bool local, running;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Linear move from the current position to "position" over "time" seconds; replaces a move already running on the object.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        t.local = args["islocal"] is bool b && b;
        t.start = t.local ? target.transform.localPosition : target.transform.position;
        t.end = args["position"] is Vector3 p ? p : t.start;
        t.duration = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        t.elapsed = 0;
        t.running = true;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float k = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
        var p = Vector3.Lerp(start, end, k);
        if (local) transform.localPosition = p; else transform.position = p;
        if (k >= 1f) running = false;
    }
}
