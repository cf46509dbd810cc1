// Stand-in for LeanTween's LTDescr (the library is served by no package registry): one running tween.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal readonly RectTransform rect;
    readonly Coroutine routine;

    internal LTDescr(RectTransform rect, Image image, float to, float time)
    {
        this.rect = rect;
        routine = Engine.StartRoutine(null, Fade(image, to, time));
    }

    // The stand-in has no time scale, so scaled and unscaled time are the same.
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) => this;

    internal void Cancel() => routine.stopped = true;

    static IEnumerator Fade(Image image, float to, float time)
    {
        var color = image.color;
        float from = color.a;
        for (float elapsed = 0; elapsed < time;)
        {
            yield return null;
            elapsed += Time.deltaTime;
            color.a = Mathf.Lerp(from, to, elapsed / time);
            image.color = color;
        }
    }
}
