// Stand-in for LeanTween, a tweening library that no package registry serves: alpha moves the alpha of the
// Image on a RectTransform's object frame by frame; cancel stops the tweens on that RectTransform.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        var tween = new LTDescr(rectTrans, rectTrans.GetComponent<Image>(), to, time);
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(RectTransform rectTrans)
    {
        foreach (var tween in tweens.FindAll(t => t.rect == rectTrans))
            tween.Cancel();
        tweens.RemoveAll(t => t.rect == rectTrans);
    }
}
