/*
 * A falling burger piece that a catcher freezes onto a stack. Once stacked, it stops its mover,
 * leaves physics simulation and passes the stack on to its own top catcher, so later pieces can
 * land on it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class Ingredient : MonoBehaviour
{
    [SerializeField]
    private float stackHeight = 0.5f;

    [SerializeField]
    private IngredientCatcher topCatcher;

    [SerializeField]
    private IngredientMover _move;

    private Rigidbody2D _rigidbody;
    private Collider2D _collider;
    

    public float StackHeight => stackHeight;
    public bool IsStacked { get; private set; }

    private void Awake() {
        _rigidbody = GetComponent<Rigidbody2D>();
        _collider = GetComponent<Collider2D>();
    }

    public void Initialize(BurgerStack burgerStack) {
        if (topCatcher != null) {
            topCatcher.Initialize(burgerStack);
        }
    }

    public void Stack(Transform parent, Vector3 worldPosition) {
        if (IsStacked)
            return;

        if (_move != null) {
            _move.StopMove();
        }
        
        // Setting the flag before the physics changes makes any later Stack or AddIngredient call
        // for this piece return early.
        IsStacked = true;

        _rigidbody.linearVelocity = Vector2.zero;
        _rigidbody.angularVelocity = 0f;
        _rigidbody.bodyType = RigidbodyType2D.Kinematic;

        // Turning off the collider keeps the stacked piece from entering other catcher triggers.
        _collider.enabled = false;

        transform.SetParent(parent);
        transform.position = worldPosition;
        transform.rotation = Quaternion.identity;
    }
}
