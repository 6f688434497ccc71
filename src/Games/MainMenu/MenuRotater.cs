/*
 * Flips the menu sheet to swap the main and settings panels each time MainMenuActions.SettingMenu
 * fires. Start saves the starting local rotation and shows only the main panel. Each event toggles
 * _isRotate and plays two half-length tweens: a turn toward the offset rotation, a panel swap at
 * the midpoint, then a turn back.
 */
using DG.Tweening;
using UnityEngine;

public class MenuRotater : MonoBehaviour
{
    [SerializeField, Tooltip("На сколько повернуть лист")]
    private Vector3 _openRotation = new Vector3(0, 90f, 0);
    [SerializeField, Tooltip("Скорость анимации")]
    private float _duration = 1.5f;
    [SerializeField] private GameObject mainPanel;
    [SerializeField] private GameObject settingsPanel;
    [SerializeField, Tooltip("Лист перевернут?")]
    private bool _isRotate;

    private Tween _menuTween;
    private Vector3 _initialRotation;

    private void Start() {
        _initialRotation = transform.localEulerAngles;
        mainPanel.SetActive(true);
        settingsPanel.SetActive(false);
    }

    private void OnEnable() {
        MainMenuActions.SettingMenu += ShowSettingsPanel;
    }

    private void OnDisable() {
        MainMenuActions.SettingMenu -= ShowSettingsPanel;
    }

    private void ShowSettingsPanel() {
        Debug.Log("перевернул страницу");

        // Killing the running sequence first means a repeated trigger restarts from the current
        // pose, so two sequences never drive the transform at once.
        _menuTween?.Kill();
        _isRotate = !_isRotate;
        var targetRotation = _initialRotation + _openRotation;
        _menuTween = DOTween.Sequence()
            .Append(transform.DOLocalRotate(targetRotation, _duration / 2).SetEase(Ease.InOutQuad))
            .AppendCallback(() => {
                mainPanel.SetActive(!_isRotate);
                settingsPanel.SetActive(_isRotate);
            } )
            .Append(transform.DOLocalRotate(_initialRotation, _duration / 2).SetEase(Ease.InOutQuad));
    }
}
