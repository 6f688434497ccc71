/*
 * A trigger on the pan that sends any entering ingredient not yet stacked to the assigned burger
 * stack.
 */
using UnityEngine;

public class PanCatcher : MonoBehaviour
{
    [SerializeField]
    private BurgerStack burgerStack;

    private void OnTriggerEnter2D(Collider2D other) {
        Ingredient ingredient = other.GetComponent<Ingredient>();

        if (ingredient == null || ingredient.IsStacked)
            return;

        burgerStack.AddIngredient(ingredient);
    }
}
