// Stand-in for Unity's built-in components (UnityEngine): bodies, box colliders, sprites, canvas, camera.
using System;

namespace UnityEngine;

public enum RigidbodyType2D { Dynamic, Kinematic }

public class Rigidbody2D : Component
{
    public Vector2 linearVelocity;
    public float angularVelocity;
    public RigidbodyType2D bodyType;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 size = new Vector2(1, 1), offset;

    internal bool Overlaps(Collider2D other)
    {
        Vector2 a = (Vector2)transform.position + offset, b = (Vector2)other.transform.position + other.offset;
        return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
    }
}

public class Sprite : Object { }

public class SpriteRenderer : Behaviour
{
    public Sprite sprite;
    public int sortingOrder;
}

public class Camera : Behaviour { }

public class Canvas : Behaviour
{
    public Camera worldCamera;
}

public class CanvasGroup : Component
{
    public float alpha = 1;
    public bool interactable = true, blocksRaycasts = true;
}

public static class RectTransformUtility
{
    // For a screen-space canvas.
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        // Ignores cam and the rect's rotation and scale, unlike Unity, which maps the point
        // through the camera for camera-space canvases.
        localPoint = screenPoint - (Vector2)rect.position;
        return true;
    }
}
