using UnityEngine;

/// <summary>
/// While active, jitters its RectTransform around where it rested when it became active.
/// </summary>
public class ShakeRectTransform : MonoBehaviour
{
    public float intensity = 0.2f;
    Vector3 restPosition;

    void OnEnable() => restPosition = transform.localPosition;

    void Update() => transform.localPosition = restPosition + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0);

    void OnDisable() => transform.localPosition = restPosition;
}
