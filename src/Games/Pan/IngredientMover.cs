using DG.Tweening;
using UnityEngine;

public class IngredientMover : MonoBehaviour {
    [SerializeField] 
    private float _moveSpeed = 10f;

    private Tween _indredientTween;

    private void OnEnable() {
        _indredientTween = transform
            .DOMoveY(-1000f, (_moveSpeed))
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetRelative();
    }

    public void StopMove() {
        if (_indredientTween != null && _indredientTween.IsActive())
            _indredientTween.Kill();
    }

    private void OnDisable() {
        if (_indredientTween != null && _indredientTween.IsActive())
            _indredientTween.Kill();
    }
}
