// Replacement for iTween: MoveTo and RotateAdd with "x"/"y"/"z", "time" and a linear ease, run over
// scaled time by a component on the target, then "oncomplete" sent to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component. Its first Update fixes the start, and later Updates
/// interpolate by elapsed over time. At the end it removes itself before sending oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private Hashtable args;
    private bool rotate;
    private bool started;
    private float elapsed;
    private Vector3 from;
    private Vector3 to;
    private Quaternion fromRotation;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    private static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.rotate = rotate;
    }

    private float Arg(string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    private void Update()
    {
        if (!started)
        {
            started = true;
            from = transform.position;
            fromRotation = transform.localRotation;
            to = rotate ? new Vector3(Arg("x", 0f), Arg("y", 0f), Arg("z", 0f)) : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
        }
        elapsed += Time.deltaTime;
        float time = Arg("time", 1f);
        float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        if (rotate)
        {
            transform.localRotation = fromRotation * Quaternion.Euler(to * t);
        }
        else
        {
            transform.position = from + (to - from) * t;
        }
        if (t >= 1f)
        {
            enabled = false;
            Destroy(this);
            if (args.ContainsKey("oncomplete"))
            {
                GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
                target.SendMessage((string)args["oncomplete"]);
            }
        }
    }
}
