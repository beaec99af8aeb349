/*
 * Fades img over black. Its alpha comes from curve, evaluated at a time t that runs from 1 down to
 * 0 on entry and from 0 up to 1 before a scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour
{
    public Image img;
    public AnimationCurve curve;
    // Use this for initialization
    void Start()
    {
        // Initial fade in when coming to a level
        StartCoroutine(FadeIn());
    }

    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }

    IEnumerator FadeIn()
    {
        // t drops by each frame's duration, so the fade lasts about one second. The alpha is
        // curve(t), so the curve's value at 1 sets the starting opacity.
        float t = 1f;
        while (t > 0)
        {
            t -= Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }
    }

    IEnumerator FadeOut(string scene)
    {
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f,a);
            yield return 0;
        }
        // Loads the scene only after t reaches 1, so the fade-out finishes first.
        SceneManager.LoadScene(scene);
    }
}
