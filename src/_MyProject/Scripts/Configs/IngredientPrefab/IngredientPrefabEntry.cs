/*
 * Defines the burger ingredient kinds with fixed integer values, and a serializable entry that
 * pairs a kind with its prefab and icon.
 */
using UnityEngine;

namespace Game.Scripts
{
    public enum BurgerIngredientType
    {
        None = 0,
        BottomBun = 1,
        TopBun = 2,
        Patty = 3,
        Cheese = 4,
        Ketchup = 5,
        Mustard = 6,
        Tomato = 7,
        Lettuce = 8,
        Onion = 9,
        Pickle = 10,
        Fish = 11,
        Trash = 12,
    }


    /// <summary>
    /// Serializable so Unity can show and save lists of these entries in the Inspector.
    /// </summary>
    [System.Serializable]
    public class IngredientPrefabEntry
    {
        public BurgerIngredientType Type;
        public GameObject Prefab;
        public Sprite   Icon;
    }
}
