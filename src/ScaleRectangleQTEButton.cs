/*
 * Sets the rect width to targetWidth when the sprite is clearly wider than tall, for example with
 * extents of 2 by 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleRectangleQTEButton : MonoBehaviour
{
    public Image ImageComponent;
    public float targetWidth = 3;

    void Start()
    {
        var size = ImageComponent.sprite.bounds;
        if(size.extents.x * 0.9f > size.extents.y)
            this.GetRectTransform().SetWidth(targetWidth);
    }
}
