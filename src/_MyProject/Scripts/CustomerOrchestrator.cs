/*
 * Sets up one customer order: picks a random recipe, shows a random customer, fills the order
 * icons, then raises OnRecipeSelected and OnTimerStartRequested. When the scene's Timer raises
 * OnTimerEnded, the same recipe is raised again. Init also stores the active scene's build index
 * under LastCheckPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace Game.Scripts {
    public class CustomerOrchestrator : MonoBehaviour, IGameStartListener {
        [Header("Customers visual")]
        [SerializeField]
        private List<GameObject> _customers;
        private GameObject _currentCustomer;

        [Header("Pattern")]
        [SerializeField] 
        private List<SpriteRenderer> _patternImages;
        private List<GameObject> _currentPattern;

        [SerializeField]
        private BurgerRecipesDatabase _burgerRecipesDatabase;

        private BurgerRecipe _currentBurgerRecipe;
        private Timer _timer;

        public event Action<BurgerRecipe> OnRecipeSelected;
        public event Action OnTimerStartRequested;

        void Start() {
            Init();
        }

        private void OnDisable() {
            _timer.OnTimerEnded -= InvokeBurgerRecipeSelection;
        }

        private void InvokeBurgerRecipeSelection() {
            OnRecipeSelected?.Invoke(_currentBurgerRecipe);
        }

        public void Init() {
            _timer = FindObjectOfType<Timer>();
            PlayerPrefs.SetInt("LastCheckPoint", SceneManager.GetActiveScene().buildIndex);

            // ChooseRecipe must run first: it sets _currentBurgerRecipe and subscribes to the
            // timer before SetPattern reads the recipe and raises the events.
            ChooseRecipe();
            SpawnCustomer();
            SetPattern();
        }


        private void ChooseRecipe() {
            var randomIndex = Random.Range(0, _burgerRecipesDatabase._recipes.Count);
            _currentBurgerRecipe = _burgerRecipesDatabase._recipes[randomIndex];
            _timer.OnTimerEnded += InvokeBurgerRecipeSelection;
        }

        private void SpawnCustomer() {
            // The integer Random.Range excludes the maximum, so the index is in 0..Count-1; an
            // empty list throws. ChooseRecipe picks its recipe the same way.
            var randomIndex = Random.Range(0, _customers.Count);
            var randomCustomer = _customers[randomIndex];
            _currentCustomer = randomCustomer;
            randomCustomer.SetActive(true);
        }

        private void DisableCustomer() {
            _currentCustomer.SetActive(false);
        }

        private void SetPattern() {
            // filledIndex advances only for entries that have ingredient data, so skipped entries
            // leave no gaps: a recipe of bun, null, patty fills slots 0 and 1. There must be at
            // least as many pattern images as filled entries.
            int filledIndex = 0;

            for (int i = 0; i < _currentBurgerRecipe.Recipe.Count; i++) {
                var data = _currentBurgerRecipe.Recipe[i];

                if (data == null)
                    continue;

                if (data.Ingredients == null)
                    continue;

                _patternImages[filledIndex].sprite = data.Ingredients.Icon;
                _patternImages[filledIndex].enabled = true;

                filledIndex++;
            }

            // Clears and hides the remaining slots so that only this recipe's icons show.
            for (int i = filledIndex; i < _patternImages.Count; i++) {
                _patternImages[i].sprite = null;
                _patternImages[i].enabled = false;
            }

            OnRecipeSelected?.Invoke(_currentBurgerRecipe);
            OnTimerStartRequested?.Invoke();
        }

    }
}
