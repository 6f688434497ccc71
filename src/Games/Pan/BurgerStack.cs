/*
 * Stacks caught ingredients upward from basePoint under stackRoot, raising the running height by
 * each piece's StackHeight and giving it the next sorting order.
 */
using UnityEngine;

public class BurgerStack : MonoBehaviour
{
    [SerializeField]
    private Transform basePoint;

    [SerializeField]
    private Transform stackRoot;

    private int _currentSortingOrder = 2;

    private SpriteRenderer _spriteRenderer;
    private float _currentHeight;

    public void AddIngredient(Ingredient ingredient) {
        if (ingredient == null || ingredient.IsStacked)
            return;

        Vector3 targetPosition =
            basePoint.position + Vector3.up * _currentHeight;

        ingredient.Stack(stackRoot, targetPosition);
        ingredient.Initialize(this);

        _spriteRenderer = ingredient.GetComponent<SpriteRenderer>();
        if (_spriteRenderer != null) {
            // Starting from height 0 and order 2, three pieces 0.5 high sit at heights 0, 0.5 and
            // 1.0 with orders 2, 3 and 4, so later pieces draw on top.
            _spriteRenderer.sortingOrder = _currentSortingOrder;
            _currentSortingOrder++;
        }

        _currentHeight += ingredient.StackHeight;
    }
}
