/*
 * Pans the object sideways from horizontal mouse motion while the cursor is locked and hidden.
 * Each frame, the mouse delta is added to a target x that is clamped to [minX, maxX], and y and z
 * are pinned to the current position. The object either snaps to the target or eases toward it
 * with SmoothDamp.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PanMover : MonoBehaviour
{
    [Header("Movement")]
    [SerializeField]
    private float sensitivity = 0.02f;

    [SerializeField] private float minX = -3f;
    [SerializeField] private float maxX = 3f;

    [Header("Smoothing")]
    [SerializeField]
    private bool useSmoothMovement = true;

    [SerializeField]
    private float smoothTime = 0.08f;

    private Vector3 _targetPosition;
    private Vector3 _velocity;

    private void Start() {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        _targetPosition = transform.position;
    }

    private void Update() {
        Move();
    }

    private void Move() {
        if (Mouse.current == null)
            return;

        float delta = Mouse.current.delta.ReadValue().x;

        _targetPosition += Vector3.right * (delta * sensitivity);

        // For example, with sensitivity 0.02 a 200-pixel delta adds 4, which the clamp cuts to 3.
        _targetPosition.x = Mathf.Clamp(_targetPosition.x, minX, maxX);

        _targetPosition.y = transform.position.y;
        _targetPosition.z = transform.position.z;

        if (useSmoothMovement) {
            transform.position =
                Vector3.SmoothDamp(
                    transform.position, _targetPosition, ref _velocity, smoothTime);
        }
        else {
            transform.position = _targetPosition;
        }
    }

    /// <summary>
    /// Undoes Start's cursor lock so the pointer is free and visible again.
    /// </summary>
    private void OnDisable() {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
