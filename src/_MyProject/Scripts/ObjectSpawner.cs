/*
 * Spawns a random ingredient prefab at a random spawn point, repeating every _delay seconds once
 * the timer raises OnTimerEnded. Awake finds a Timer in the scene if none is linked, and
 * OnEnable/OnDisable subscribe and unsubscribe StartSpawning. StartSpawning arms a countdown, and
 * Update counts it down and calls Spawn each time it runs out.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Game.Scripts
{
    public class ObjectSpawner : MonoBehaviour
    {
        [Header("Links")]
        [SerializeField] private Timer _timer;
        [SerializeField] private IngredientsDataBase _allIngredients;
        [SerializeField] private Transform[] _spawnPoints;
        [Header("Settings")]
        [SerializeField] private float _delay = 1f;

        private float _currentTime;
        private bool _isSpawning;

        private void Awake()
        {
            if (_timer == null)
            {
                _timer = FindObjectOfType<Timer>();
            }
        }

        private void OnEnable()
        {
            _timer.OnTimerEnded += StartSpawning;
        }

        private void OnDisable()
        {
            _timer.OnTimerEnded -= StartSpawning;
        }

        private void StartSpawning()
        {
            _isSpawning = true;
            // The first spawn comes a full delay after the timer ends, not on the next frame.
            _currentTime = _delay;
            
            Debug.Log("Spawner started");
        }

        private void Update()
        {
            if (_isSpawning == false)
                return;
            
            // With _delay 1 at 60 fps, about 60 frames pass before a spawn.
            _currentTime -= Time.deltaTime;

            if (_currentTime > 0f)
                return;
            
            Spawn();
            // Resetting to _delay drops any overshoot below zero, so each gap is at least _delay.
            _currentTime = _delay;
        }

        private void Spawn()
        {
            // Both checks warn and skip only this spawn, so it is retried after the next delay.
            if (_allIngredients == null || _allIngredients.Ingredients.Count == 0)
            {
                Debug.LogWarning("No ingredients to spawn");
                return;
            }
                

            if (_spawnPoints == null || _spawnPoints.Length == 0)
            {
                Debug.LogWarning("No spawn points");
                return;
            }

            // The integer Random.Range excludes its maximum, so with 5 ingredients the index is 0
            // to 4.
            var ingredientIndex = Random.Range(0, _allIngredients.Ingredients.Count);
            var pointIndex = Random.Range(0, _spawnPoints.Length);

            var ingredient = _allIngredients.Ingredients[ingredientIndex];
            var point = _spawnPoints[pointIndex];

            var prefab = ingredient.Ingredients.Prefab;

            // No parent is given, so the object is placed at the scene root, unrotated.
            Instantiate(prefab, point.position, Quaternion.identity);

            Debug.Log($"Spawned: {prefab.name}");
        }

        private void StopSpawning()
        {
            _isSpawning = false;
        }
    }
}
