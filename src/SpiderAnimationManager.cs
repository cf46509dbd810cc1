/*
 * Drives a dangling spider's descent. Once descendLifetime passes dangleDuration, Update lowers
 * the spider each frame by a speed built from the fall speed, the difficulty, the mistake factor
 * and any jolt, then stretches the web to fill the gap. IncreaseSpeed raises the move and
 * animation factors and shortens the dangle. Jolt adds a short one-time burst, and Kill stops
 * movement after a delay and hands off to the death animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameInput;
using Random=UnityEngine.Random;

public class SpiderAnimationManager : MonoBehaviour
{
    

    #region State
    [Header("References")]
    [SerializeField] Animator Animator;
    [SerializeField] GameObject Spider;
    [SerializeField] GameObject Web;
    [SerializeField] SpiderDeathAnimation DeathAnimation;

    [Header("Standard Speed")]
    [SerializeField] float webLength = 2.61f;
    [SerializeField] float maxAltitude = 8.2f;
    [SerializeField] float minAltitude = -0.08f;
    [SerializeField] public float dangleDuration = 2.5f;
    [SerializeField] float standardFallSpeed = 5;

    [Header("Web")]
    [SerializeField] float webOffset = 0f;

    [Header("Speed Modification")]
    public float speedIncreaseIncrement = 1.75f;
    public float maxAnimationSpeed = 3;
    public float maxMoveSpeed = 2f;
    [SerializeField] AnimationCurve descentCurve;
    [SerializeField] float moveSpeedJoltAddend;
    [SerializeField] float animationSpeedJoltAddend;
    [SerializeField] float joltDuration = 0.25f;
    [SerializeField] float joltSpeed = 3;
    [SerializeField] bool hasJolted;
    [SerializeField] float dangleDecreaseAmount = 2;
    [SerializeField] float descendLifetime;
    float killDelay = 0.3f;

    [Header("Current Speed")]
    [SerializeField] float currentSpeedFactor = 1;
    [SerializeField] float currentAnimationSpeedFactor = 1;
    public float difficultySpeedFactor = 1;

    
    [Header("Debug")]
    [SerializeField] float startTime = 2.5f;
    [SerializeField] bool isAlive = true;
    [SerializeField] bool isLeft = true;
    
    static float leftFlickTime = -10;
    static float rightFlickTime = -10;
    #endregion

    #region Lifetime
    public void Awake() => startTime = Time.time;
    #endregion

    #region Public
    public void IncreaseSpeed(float extraFactor = 1)
    {
        // With increment 1.75 and extraFactor 1, the move factor goes from 1 to 1.75, then to
        // 3.06, which clamps to maxMoveSpeed 2; animation speed goes to 1.75, then clamps at 3.
        currentSpeedFactor *= speedIncreaseIncrement * extraFactor;

        // A larger extraFactor lifts the move cap itself, so heavy penalties can exceed the
        // configured maximum.
        if(extraFactor > maxMoveSpeed)
            maxMoveSpeed = extraFactor;

        currentSpeedFactor = Mathf.Clamp(currentSpeedFactor, 0.1f, maxMoveSpeed);
        currentAnimationSpeedFactor = Mathf.Clamp( currentAnimationSpeedFactor * speedIncreaseIncrement * extraFactor, 1, maxAnimationSpeed);

        // With the defaults, 2.5 becomes 0.5; once descendLifetime exceeds this value, the spider
        // starts falling.
        dangleDuration -= dangleDecreaseAmount;
    }

    public void Kill()
    {
        StartCoroutine(WaitThenKill());
    }

    IEnumerator WaitThenKill()
    {
        yield return new WaitForSeconds(killDelay);
        Animator.Play("SpiderDie");
        Spider.SetActive(false);

        DeathAnimation.Begin();

        isAlive = false;
    }

    public void Jolt()
    {
        // hasJolted is never cleared here, so each instance jolts at most once.
        if(!hasJolted)
            StartCoroutine(ProcessJolt());
    }

    IEnumerator ProcessJolt()
    {
        hasJolted = true;
        moveSpeedJoltAddend = joltSpeed;
        animationSpeedJoltAddend = joltSpeed * 3;
        
        yield return new WaitForSeconds(joltDuration);

        moveSpeedJoltAddend = 0;
        animationSpeedJoltAddend = 0;
    }
    #endregion

    void Update()
    {
        // Lifetime keeps counting during the dangle and after death, so the dangle wait is
        // measured from when this component began updating.
        descendLifetime += Time.deltaTime;

        if(!isAlive)
            return;

        // if we haven't gone lifetimes yet, we cannot move
        if(descendLifetime < dangleDuration)
            return;

        float moveFactor = currentSpeedFactor + moveSpeedJoltAddend;

        // At fall speed 5, difficulty 1 and factor 1.75, the spider drops 8.75 units per second.
        float newSpiderAltitude = Spider.transform.localPosition.y - standardFallSpeed * difficultySpeedFactor * Time.deltaTime * moveFactor;
        Spider.transform.localPosition = new Vector3(Spider.transform.localPosition.x, newSpiderAltitude, Spider.transform.localPosition.z);

        Animator.speed = currentAnimationSpeedFactor + animationSpeedJoltAddend;

        // Scale is the vertical gap measured in web lengths: a gap of 2.61 with zero offset gives
        // scale 1, and a spider above the web anchor is clamped to 0.
        float webScaleY = (Web.transform.localPosition.y - Spider.transform.localPosition.y) / webLength + webOffset;
        if(webScaleY < 0)
            webScaleY = 0;
        Web.transform.localScale = new Vector3(Web.transform.localScale.x, webScaleY, Web.transform.localScale.z);
    }

    private float getLastFlickTime()
    {
        return isLeft ? leftFlickTime : rightFlickTime;
    }

}
