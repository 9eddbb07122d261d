/*
 * Keeps a single fader object in the scene and tweens its alpha: scenes call FadeOut when they
 * start and FadeIn just before they load the next scene.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{

    static Fader uniqueInstance;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Unity's bool check treats a destroyed object as false, so after a scene change the scene is
    /// searched again, and a new "Fader" object is created if none is found.
    /// </summary>
    public static Fader getInstance()
    {
        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(Fader)) as Fader;
            if (!uniqueInstance)
            {
                GameObject g = new GameObject();
                g.name = "Fader";
                uniqueInstance = g.AddComponent(typeof(Fader)) as Fader;

            }

        }
        return uniqueInstance;
    }

    public void FadeIn()
    {
        // Tweens alpha to 1 over 0.5 s.
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 0.5f));
    }
    public void FadeOut()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
    }

}
