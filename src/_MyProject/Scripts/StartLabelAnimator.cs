/*
 * Plays a one-shot "START!!!" label animation with DOTween and returns the label to a hidden
 * resting state afterwards. Awake records the label's resting position and hides it. Play builds a
 * single sequence: pop in, shake and flash, pause, then fade out. When that sequence completes, it
 * restores the resting state and invokes an optional callback. Timer calls HideInstant when a
 * countdown starts and Play when it reaches zero.
 */
using System;
using DG.Tweening;
using UnityEngine;
using TMPro;

namespace Game.Scripts
{
    public class StartLabelAnimator : MonoBehaviour
    {
        [Header("Animation Settings")]
        [SerializeField] private float _showDuration = 0.15f;
        [SerializeField] private float _shakeDuration = 0.6f;
        [SerializeField] private float _fadeDuration = 0.25f;

        [SerializeField] private float _startScale = 0.3f;
        [SerializeField] private float _targetScale = 1.2f;

        [SerializeField] private TextMeshProUGUI _startLabel;
        [SerializeField] private CanvasGroup _canvasGroup;

        private RectTransform _rectTransform;
        private Vector2 _baseAnchoredPosition;
        private Vector3 _baseScale;
        private Quaternion _baseRotation;

        private void Awake()
        {
            // The resting anchored position must be read here, before HideInstant runs, because
            // HideInstant and the completion handler both snap back to it.
            _rectTransform = _startLabel.rectTransform;

            _baseAnchoredPosition = _rectTransform.anchoredPosition;
            // Rest scale and rotation are fixed at one and identity rather than read from the
            // scene.
            _baseScale = Vector3.one;
            _baseRotation = Quaternion.identity;

            HideInstant();
        }

        public void Play(Action onComplete = null)
        {
            // Killing tweens on all three targets first keeps a second Play from stacking onto a
            // run that is still going.
            _rectTransform.DOKill();
            _canvasGroup.DOKill();
            _startLabel.DOKill();

            _rectTransform.anchoredPosition = _baseAnchoredPosition;
            // With the defaults, the label starts at 0.3 scale and pops to 1.2 over 0.15s while it
            // fades in.
            _rectTransform.localScale = Vector3.one * _startScale;
            _rectTransform.localRotation = Quaternion.identity;

            _canvasGroup.alpha = 0f;

            _startLabel.text = "START!!!";
            _startLabel.color = Color.white;

            Sequence seq = DOTween.Sequence();

            seq.Append(_canvasGroup.DOFade(1f, _showDuration));
            seq.Join(_rectTransform.DOScale(_targetScale, _showDuration).SetEase(Ease.OutBack));

            seq.Append(_rectTransform.DOPunchScale(new Vector3(0.35f, 0.35f, 0f), 0.35f, 8, 0.8f));

            // The punch, both shakes and the colour flicker start together, so this step lasts as
            // long as the longest of them. With the defaults that is the 0.6s shakes, making the
            // whole sequence about 0.15 + 0.6 + 0.1 + 0.25 = 1.1s.
            seq.Join(_rectTransform.DOShakeAnchorPos(
                _shakeDuration,
                new Vector2(18f, 10f),
                25,
                90,
                false,
                true
            ));

            seq.Join(_rectTransform.DOShakeRotation(
                _shakeDuration,
                new Vector3(0f, 0f, 10f),
                25,
                90,
                true
            ));

            // Eight yoyo loops of 0.07s flick between red and white for 0.56s. An even loop count
            // ends back on white.
            seq.Join(_startLabel.DOColor(Color.red, 0.07f).SetLoops(8, LoopType.Yoyo));

            seq.AppendInterval(0.1f);

            seq.Append(_canvasGroup.DOFade(0f, _fadeDuration));
            seq.Join(_rectTransform.DOScale(0.85f, _fadeDuration).SetEase(Ease.InSine));

            // Runs only when the sequence finishes. It snaps everything back to rest and leaves
            // the label invisible before the caller is told.
            seq.OnComplete(() =>
            {
                _startLabel.color = Color.white;

                _rectTransform.anchoredPosition = _baseAnchoredPosition;
                _rectTransform.localScale = _baseScale;
                _rectTransform.localRotation = _baseRotation;

                _canvasGroup.alpha = 0f;

                onComplete?.Invoke();
            });
        }

        public void HideInstant()
        {
            _canvasGroup.alpha = 0f;
            _startLabel.color = Color.white;
            _rectTransform.anchoredPosition = _baseAnchoredPosition;
            _rectTransform.localScale = _baseScale;
            _rectTransform.localRotation = _baseRotation;
        }
    }
}
