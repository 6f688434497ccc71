/*
 * Asset listing the ingredients the spawner can drop; if the list is empty, the spawner warns
 * instead of spawning.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts
{
    [CreateAssetMenu(fileName = "Ingredients DataBase", menuName = "Game/Ingredient DataBase")]
    public class IngredientsDataBase : ScriptableObject
    {
        public List<Ingredient> Ingredients;
    }
}
