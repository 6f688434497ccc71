using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts
{
    [CreateAssetMenu(fileName = "IngredientPrefabDatabase",    menuName = "Game/Ingredient Prefab Database")]
    public class BurgerRecipesDatabase : ScriptableObject
    {
        public List<BurgerRecipe> _recipes = new List<BurgerRecipe>();
    }
}
