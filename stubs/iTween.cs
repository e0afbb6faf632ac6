// Stand-in for the iTween tween plug-in: a move takes effect at once; time, delay and looping are
// not animated.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash (params object[] args)
    {
        var hash = new Hashtable ();
        for (var i = 0; i + 1 < args.Length; i += 2) {
            hash [args [i]] = args [i + 1];
        }
        return hash;
    }

    /// <summary>Sets the given x, y, z: localPosition when "islocal" is true, else position.</summary>
    public static void MoveTo (GameObject target, Hashtable args) => Move (target, args, false);

    /// <summary>Adds the given x, y, z.</summary>
    public static void MoveBy (GameObject target, Hashtable args) => Move (target, args, true);

    static void Move (GameObject target, Hashtable args, bool by)
    {
        var t = target.transform;
        var local = by || args ["islocal"] is true;
        var p = local ? t.localPosition : t.position;
        float Axis (string key, float now) => args.ContainsKey (key) ? (by ? now : 0) + Convert.ToSingle (args [key]) : now;
        p = new Vector3 (Axis ("x", p.x), Axis ("y", p.y), Axis ("z", p.z));
        if (local) {
            t.localPosition = p;
        } else {
            t.position = p;
        }
    }
}
