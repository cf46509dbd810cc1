/*
 * Shows a key's glyph by indexing Glyphs with the key's enum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertUISpriteImageScript : MonoBehaviour
{
    [SerializeField] Image Image;
    [SerializeField, Tooltip("One glyph a key, in GameInput.KeyMap order")] Sprite[] Glyphs;

    public void Parse(GameInput.KeyMap key) => Image.sprite = Glyphs[(int)key];
}
