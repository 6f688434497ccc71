/*
 * Asset wrapping one ingredient's IngredientPrefabEntry, which carries its prefab and its
 * order-board icon.
 */
using UnityEngine;

namespace Game.Scripts
{
    [CreateAssetMenu(fileName = "Ingredient", menuName = "Game/Ingredient")]
    public class Ingredient : ScriptableObject
    {
        public IngredientPrefabEntry Ingredients;
    }
}
