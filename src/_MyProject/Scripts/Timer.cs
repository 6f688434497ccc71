/*
 * Runs a visible countdown that the CustomerOrchestrator starts through its OnTimerStartRequested
 * event. StartTimer resets the time and shows the label. Update then subtracts frame time and
 * animates the label each time the rounded-up whole second changes. At zero, Update hides the
 * timer, plays the start label and raises OnTimerEnded.
 */
using System;
using DG.Tweening;
using UnityEngine;
using TMPro;

namespace Game.Scripts
{
    public class Timer : MonoBehaviour
    {
        [SerializeField] private CustomerOrchestrator _customerOrchestrator;
        [SerializeField] private TextMeshProUGUI _timerLabel;
        [SerializeField] private CanvasGroup _timerCanvasGroup;
        [SerializeField] private StartLabelAnimator _startLabelAnimator;
        [SerializeField] private float _startTime = 3f;

        public event Action OnTimerEnded;
    
        private float _currentTime;
        private bool _isRunning;
        /// <summary>
        /// Holds the last whole-second value shown, so each value is animated only once rather than
        /// every frame.
        /// </summary>
        private int _lastDisplayedValue;

        private void OnEnable()
        {
            _customerOrchestrator.OnTimerStartRequested += StartTimer;
        }

        private void OnDisable()
        {
            _customerOrchestrator.OnTimerStartRequested -= StartTimer;
        }

        private void Awake()
        {
            // Keeps the timer invisible until a start request arrives.
            HideTimerInstant();
        }

        private void Update()
        {
            if (_isRunning == false)
                return;

            _currentTime -= Time.deltaTime;

            // Below zero, the time is clamped to zero and the timer stops before the start label
            // plays and listeners are told.
            if (_currentTime <= 0f)
            {
                _currentTime = 0f;
                _isRunning = false;
                _timerLabel.text = "0";
                HideTimerInstant();

                _startLabelAnimator.Play();
                OnTimerEnded?.Invoke();

            }
            else
            {
                // The value is rounded up, so with a 3s start the label reads 3 until the time
                // falls to 2.0, then reads 2.
                var displayValue = Mathf.CeilToInt(_currentTime);

                if (displayValue != _lastDisplayedValue)
                {
                    _lastDisplayedValue = displayValue;
                    AnimateTimerValue(displayValue);
                }
            }
        }
        
        private void StartTimer()
        {
            // Hides any start label still showing from an earlier run.
            _startLabelAnimator.HideInstant();
            _currentTime = _startTime;
            _isRunning = true;

            ShowTimerInstant();

            // Seeding this with the starting value stops the first Update from re-animating the
            // number already on screen. A 2.5s start shows 3.
            _lastDisplayedValue = Mathf.CeilToInt(_currentTime);
            _timerLabel.text = _lastDisplayedValue.ToString();

            _timerLabel.transform.DOKill();
            _timerLabel.transform.localScale = Vector3.one;
        }

        private void AnimateTimerValue(int value)
        {
            _timerLabel.text = value.ToString();

            _timerLabel.transform.DOKill();
            _timerLabel.transform.localScale = Vector3.one;

            Sequence seq = DOTween.Sequence();
            seq.Append(_timerLabel.transform.DOScale(1.25f, 0.12f).SetEase(Ease.OutBack));
            seq.Append(_timerLabel.transform.DOScale(1f, 0.1f).SetEase(Ease.InOutSine));

            // The extra shake and punch join the last appended step, the shrink back to 1, so on
            // the final second they start 0.12s in.
            if (value == 1)
            {
                seq.Join(_timerLabel.transform.DOShakeScale(0.2f, 0.15f, 10, 90f, true));
                seq.Join(_timerLabel.transform.DOPunchRotation(new Vector3(0f, 0f, 8f), 0.2f, 8, 0.8f));
            }
        }
        
        private void ShowTimerInstant()
        {
            _timerCanvasGroup.alpha = 1f;
            _timerCanvasGroup.interactable = false;
            _timerCanvasGroup.blocksRaycasts = false;
        }

        private void HideTimerInstant()
        {
            _timerCanvasGroup.alpha = 0f;
            _timerCanvasGroup.interactable = false;
            _timerCanvasGroup.blocksRaycasts = false;
        }
    }
}
