/*
 * Plays the left or right swat animation matching the falling spider's side.
 */
using UnityEngine;

public class SpiderSwatter : MonoBehaviour
{
    [SerializeField] Animator Animator;

    public void Swat(FallingSpider spider) => Animator.Play(spider.IsLeft ? "SwatLeft" : "SwatRight");
}
