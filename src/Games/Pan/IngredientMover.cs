/*
 * Each time the object is enabled, moves it 1000 units down from its current position at a
 * constant _moveSpeed units per second, because the tween is speed based; StopMove or disabling
 * kills the tween.
 */
using DG.Tweening;
using UnityEngine;

public class IngredientMover : MonoBehaviour {
    [SerializeField] 
    private float _moveSpeed = 10f;

    private Tween _ingredientTween;

    private void OnEnable() {
        _ingredientTween = transform
            .DOMoveY(-1000f, _moveSpeed)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetRelative();
    }

    public void StopMove() {
        if (_ingredientTween != null && _ingredientTween.IsActive())
            _ingredientTween.Kill();
    }

    private void OnDisable() {
        if (_ingredientTween != null && _ingredientTween.IsActive())
            _ingredientTween.Kill();
    }
}
