// A small working replacement for iTween, written from LevelAnimation's calls: Hash, and MoveTo on the axes "x", "y"
// and "z" over "time" seconds after "delay" seconds. Other keys are ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    Vector3 from;
    float elapsed;
    bool begun;

    public static Hashtable Hash(params object[] keysAndValues)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            hash[keysAndValues[i]] = keysAndValues[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0), time = Number("time", 1);
        if (elapsed < delay)
        {
            return;
        }
        if (!begun)
        {
            from = transform.position;
            begun = true;
        }
        float t = time > 0 ? Math.Min((elapsed - delay) / time, 1) : 1;
        transform.position = new Vector3(Step("x", from.x, t), Step("y", from.y, t), Step("z", from.z, t));
    }

    float Step(string axis, float start, float t)
    {
        return start + (Number(axis, start) - start) * t;
    }

    float Number(string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }
}
