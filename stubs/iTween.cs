// Stand-in for iTween: the tween jumps to its end value once its time has passed on the engine
// stand-in's clock; a looping one goes on, period after period, until Stop.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { loop }
    public static Dictionary<GameObject, Hashtable> running = new Dictionary<GameObject, Hashtable>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Run(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Run(target, args, true); }
    public static void Stop(GameObject target) { running.Remove(target); }

    static void Run(GameObject target, Hashtable args, bool scale)
    {
        running[target] = args;
        float time = (float)args["time"];
        Engine.After(time, Step);
        void Step()
        {
            if (running.GetValueOrDefault(target) != args) return;
            Vector3 v = scale ? target.transform.localScale : target.transform.position;
            if (args.ContainsKey("x")) v.x = (float)args["x"];
            if (args.ContainsKey("y")) v.y = (float)args["y"];
            if (scale) target.transform.localScale = v; else target.transform.position = v;
            if (args.ContainsKey("looptype")) Engine.After(time, Step); else running.Remove(target);
        }
    }
}
