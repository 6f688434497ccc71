/*
 * Each frame, moves a UI cursor image to the mouse position, converted into the canvas's local
 * space and shifted by a hotspot offset.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CursorMoover : MonoBehaviour
{
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private RectTransform _cursorRect;
    [SerializeField]
    private Vector2 _hotspotOffset;

    private void Update() {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, Mouse.current.position.ReadValue(), _canvas.worldCamera, out var pos);
        _cursorRect.anchoredPosition = pos + _hotspotOffset;
    }
}
