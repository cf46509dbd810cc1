/*
 * Plays the spider's death. Begin shows the dying spider and runs two coroutines side by side: one
 * collapses the web line and one flings the spider away. Each coroutine advances its own step from
 * 0 to 1 over its own duration and finishes on the frame the step reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderDeathAnimation : MonoBehaviour
{
    [SerializeField] float webDuration = 0.3f;
    [SerializeField] float spiderDuration = 0.6f;
    [SerializeField] float SpiderFlingSeconds = 1;
    [SerializeField] float SpiderTargetX = 100;
    [SerializeField] FloatRange SpiderTargetY = new FloatRange(0, 50);
    [SerializeField] float WebMaxWidth = 0.007f;
    [SerializeField] float webFallDistance = 10f;
    [SerializeField] Vector3[] KillPoints = new Vector3[]
    {
        new Vector3(0.00f,0.00f,0),
        new Vector3(-0.12f,0.88f,0),
        new Vector3(-0.21f,1.22f,0),
        new Vector3(-0.46f,1.82f,0),
        new Vector3(-0.73f,2.31f,0),
        new Vector3(-0.90f,2.50f,0),
        new Vector3(-1.02f,2.57f,0),
        new Vector3(-1.14f,2.61f,0)
    };

    [SerializeField] LineRenderer Line;
    [SerializeField] GameObject DyingSpider;
    [SerializeField] GameObject LivingSpider;
    Vector3[] TempPoints;
    
    [SerializeField] float startingRotation = 180;
    [SerializeField] float endingRotation = 166;

    public void Begin()
    {
        DyingSpider.SetActive(true);
        StartCoroutine(DestroyWeb());
        StartCoroutine(FlingSpider());
    }

    IEnumerator DestroyWeb()
    {
        // TempPoints has the same length as KillPoints and is rebuilt each time this coroutine
        // starts.
        TempPoints = new Vector3[KillPoints.Length];
        float timeCounter = 0;

        float step = 0;

        var webStartHeight = Line.transform.position.y;
        var webTargetHeight = Line.transform.position.y - webFallDistance;

        while(step < 1)
        {
            timeCounter += Time.deltaTime;
            step = Mathf.Clamp01(timeCounter / webDuration);

            for(int i = 0; i < TempPoints.Length; i++)
            {
                // Only x is eased from 0 toward the kill point, bending a straight vertical line
                // into the curve; at step 0.5 the point -0.46,1.82 sits at -0.23,1.82.
                TempPoints[i] = new Vector3(Mathf.Lerp(0, KillPoints[i].x, step), KillPoints[i].y, 0);
            }

            Line.SetPositions(TempPoints);
            // Over the same step, the width thins to zero, the rotation turns from
            // startingRotation to endingRotation, and the line's world height drops by
            // webFallDistance.
            Line.startWidth = Mathf.Lerp(WebMaxWidth, 0, step);
            Line.endWidth = Mathf.Lerp(WebMaxWidth, 0, step);
            Line.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(startingRotation, endingRotation, step));

            Line.transform.position = new Vector3(Line.transform.position.x, Mathf.Lerp(webStartHeight, webTargetHeight, step), Line.transform.position.z);

            yield return null;
        }
    }

    IEnumerator FlingSpider()
    {
        // The target is the living spider's local position moved SpiderTargetX to the left and
        // shifted in y by a random amount within SpiderTargetY; with the defaults that is 100 left
        // and 0 to 50 up.
        var target = new Vector3(-SpiderTargetX, Random.Range(SpiderTargetY.Min, SpiderTargetY.Max), 0) + LivingSpider.transform.localPosition;

        var startingPosition = LivingSpider.transform.localPosition;
        // Its own counter, apart from DestroyWeb's, so each lasts its own duration.
        float timeCounter = 0;
        float step = 0;

        while(step < 1)
        {
            timeCounter += Time.deltaTime;
            step = Mathf.Clamp01(timeCounter / spiderDuration);
            
            // Moves from the living spider's local position to the target while keeping the dying
            // spider's own z.
            DyingSpider.transform.localPosition = new Vector3(
                Mathf.Lerp(startingPosition.x, target.x, step),
                Mathf.Lerp(startingPosition.y, target.y, step),
                DyingSpider.transform.localPosition.z);

            yield return null;
        }
    }

}
