// Stand-in for the iTween animation library, which no registry serves: a small replacement with the
// calls that this game makes. Each call sets a tween on its target that the frame loop runs in game
// time; a new call of the same kind on the same target takes over the running one. Easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBack }

    public enum LoopType { none, loop }

    static GameObject cameraFade;

    string kind;
    Vector3 from, to;
    float time, elapsed;
    bool loop, done;
    string onComplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>"position" is a Transform or a Vector3.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var position = args["position"];
        Launch(target, args, "move", target.transform.position, position is Transform t ? t.position : (Vector3)position);
    }

    public static void ScaleTo(GameObject target, Hashtable args) =>
        Launch(target, args, "scale", target.transform.localScale, (Vector3)args["scale"]);

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        var angles = target.transform.rotation.eulerAngles;
        Launch(target, args, "rotate", angles, angles + (Vector3)args["amount"]);
    }

    /// <summary>Shakes by up to "amount", less as it goes, and comes back to where it started.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) =>
        Launch(target, args, "shake", target.transform.position, (Vector3)args["amount"]);

    /// <summary>Takes the alpha of the target's renderer to "alpha"; an object with no renderer has nothing to fade.</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        if (target.renderer)
            Launch(target, args, "fade", new Vector3(target.renderer.color.a, 0, 0), new Vector3(Convert.ToSingle(args["alpha"]), 0, 0));
    }

    /// <summary>Adds a full-screen fade object at alpha 0 for CameraFadeTo.</summary>
    public static GameObject CameraFadeAdd(Texture2D texture, int depth)
    {
        if (!cameraFade)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.AddComponent<Renderer>().color = new Color(0, 0, 0, 0);
        }
        return cameraFade;
    }

    public static void CameraFadeTo(float amount, float time)
    {
        if (cameraFade)
            FadeTo(cameraFade, Hash("alpha", amount, "time", time));
    }

    static void Launch(GameObject target, Hashtable args, string kind, Vector3 from, Vector3 to)
    {
        iTween tween = Array.Find(target.GetComponents<iTween>(), t => t.kind == kind);
        if (tween == null)
            tween = target.AddComponent<iTween>();
        else if (kind == "shake" && !tween.done)
            from = tween.from;
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.time = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
        tween.done = false;
        tween.loop = args["loopType"] is LoopType type && type == LoopType.loop;
        tween.onComplete = args["onComplete"] as string;
    }

    void Update()
    {
        if (done)
            return;
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp(elapsed / time, 0, 1);
        var value = from + (to - from) * t;
        switch (kind)
        {
            case "move": transform.position = value; break;
            case "scale": transform.localScale = value; break;
            case "rotate": transform.rotation = Quaternion.Euler(value); break;
            case "shake":
                float left = 1 - t;
                transform.position = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * left;
                break;
            case "fade":
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, value.x);
                break;
        }
        if (t < 1)
            return;
        if (loop)
        {
            elapsed = 0;
            return;
        }
        done = true;
        if (onComplete != null)
            gameObject.SendMessage(onComplete);
    }
}
