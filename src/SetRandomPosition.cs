/*
 * On start, picks one entry of Options at random and copies only its enabled axes onto the
 * object's world or local position, leaving the other axes unchanged. A null or empty list leaves
 * the object where it is.
 */
using UnityEngine;

public class SetRandomPosition : MonoBehaviour
{
    public bool changeX;
    public bool changeY;
    public bool changeZ;
    public bool isGlobal;
    public Vector3[] Options;

    void Start()
    {
        if (Options == null || Options.Length == 0)
            return;

        // Integer Random.Range excludes the upper bound, so every index it returns is valid.
        int randAnchorPoint = Random.Range(0, Options.Length);
        var randomOption = Options[randAnchorPoint];

        Vector3 newLocation;
        if (isGlobal)
            newLocation = this.transform.position;
        else
            newLocation = this.transform.localPosition;

        if (changeX)
            newLocation.x = randomOption.x;
        if (changeY)
            newLocation.y = randomOption.y;
        if (changeZ)
            newLocation.z = randomOption.z;

        if (isGlobal)
            this.transform.position = newLocation;
        else
            this.transform.localPosition = newLocation;
    }
}
