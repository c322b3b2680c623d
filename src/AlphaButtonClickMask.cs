/*
 * Filters UI raycasts on an Image so that clicks count only where the sprite's texture is visibly
 * opaque. Start checks once that the sprite's texture can be read on the CPU and logs an error if
 * not. IsRaycastLocationValid then maps each screen point into the sprite's texture coordinates
 * and samples the alpha there.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;

    public void Start() {
        _image = GetComponent<Image>();

        Texture2D tex = _image.sprite.texture;
        bool ex = false;
        if (tex != null) {
            try {
                // Called only to find out whether the pixels can be read; Unity throws when the
                // texture is not readable.
                tex.GetPixels32();
            } catch (UnityException e) {
                Debug.LogError(e.Message);
                ex = true;
            }
        } else {
            ex = true;
        }

        if (ex) {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }
    /// <summary>
    /// Given a point and a camera is the raycast valid.
    /// </summary>
    /// <param name="sp">Screen position.</param>
    /// <param name="eventCamera">Event Camera.</param>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out localPoint);

        Vector2 pivot = _image.rectTransform.pivot;

        // Turns the pivot-relative local point into a 0–1 fraction of the rect, e.g. pivot 0.5,
        // width 200, local x -100 gives 0.
        var x = pivot.x + (localPoint.x / _image.rectTransform.rect.width);
        var y = pivot.y + (localPoint.y / _image.rectTransform.rect.height);

        // Scales the fraction into the sprite's own pixel area, which may be a sub-rectangle of a
        // larger atlas texture.
        Vector2 uv = new Vector2((_image.sprite.rect.x + x * _image.sprite.rect.width), (_image.sprite.rect.y + y * _image.sprite.rect.height));
        uv.x /= _image.sprite.texture.width;
        uv.y /= _image.sprite.texture.height;

        Color c = _image.sprite.texture.GetPixelBilinear(uv.x, uv.y);
        // Pixels with alpha of 0.1 or less let the click pass through.
        return c.a > 0.1f;

    }
}
