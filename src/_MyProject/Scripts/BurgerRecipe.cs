/*
 * An asset that holds a recipe's difficulty and its ordered ingredient list, created from the
 * Game/Burger Recipe menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts {
    [CreateAssetMenu(fileName = "BurgerRecipe", menuName = "Game/Burger Recipe")]
    public class BurgerRecipe : ScriptableObject
    {
        public Difficulties difficulties;
        public List<Ingredient> Recipe = new List<Ingredient>();
    }
}
