/*
 * Extension shortcuts: cast a transform to RectTransform (null for a plain Transform), set width
 * or height through sizeDelta while keeping the other axis, and activate a component's object.
 */
using UnityEngine;

public static class GameObjectHelper
{
    public static RectTransform GetRectTransform(this Component component) => component.transform as RectTransform;

    public static void SetWidth(this RectTransform rect, float width) => rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);

    public static void SetHeight(this RectTransform rect, float height) => rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);

    public static void SetActive(this Component component, bool value) => component.gameObject.SetActive(value);
}
