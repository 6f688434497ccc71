/*
 * A trigger zone on a stacked ingredient that sends entering, unstacked ingredients to the stack
 * given by Initialize; until Initialize runs, it ignores everything.
 */
using UnityEngine;

public class IngredientCatcher : MonoBehaviour
{
    private BurgerStack _burgerStack;

    public void Initialize(BurgerStack burgerStack) {
        _burgerStack = burgerStack;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (_burgerStack == null)
            return;

        Ingredient ingredient = other.GetComponent<Ingredient>();

        if (ingredient == null || ingredient.IsStacked)
            return;

        _burgerStack.AddIngredient(ingredient);
    }
}
