/*
 * Editor-created asset holding the list of burger recipes that customer orders are drawn from.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts
{
    [CreateAssetMenu(fileName = "BurgerRecipesDatabase",    menuName = "Game/Burger Recipes Database")]
    public class BurgerRecipesDatabase : ScriptableObject
    {
        public List<BurgerRecipe> _recipes = new List<BurgerRecipe>();
    }
}
