using System;
using System.Collections;
using System.Collections.Generic;
using Package.CustomLibrary.Implementation;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Package.CustomLibrary
{
    /// <summary>
    /// UI animations (fades, scaling, moving, value variations, typewriter text, blinking) that run on the
    /// hidden coroutine host in real time. Each returns its Coroutine so callers can wait on it. A new
    /// operation of the same MethodRegion on the same object stops the one before; operations on
    /// objects that are gone stop at a scene change.
    /// </summary>
    public static class UtilitiesUI
    {
        private const float DEFAULT_FADE_TIME = 0.5f;
        private const float BLINK_HALF_PERIOD = 0.5f;

        /// <summary>
        /// One running operation: its target object, its region and its coroutine.
        /// </summary>
        private class Operation
        {
            public Object target;
            public MethodRegion region;
            public CoroutineHost host;
            public Coroutine coroutine;
            public bool finished;
        }

        private static readonly List<Operation> operations = new List<Operation>();

        static UtilitiesUI()
        {
            EventManager.EventManager.AddEvent(TopicName.LibraryUIGarbageCollector);
            EventManager.EventManager.AddListener(TopicName.LibraryUIGarbageCollector, StopOperationsOfDestroyedObjects);
        }

        #region ACTIVATION

        /// <summary>
        /// Fades the group in over `time` and makes it interactive; when _fadeOutTime is above zero it then
        /// stays `delay` seconds and fades out over _fadeOutTime.
        /// </summary>
        public static Coroutine ObjectActivation(this CanvasGroup _canvasGroup, float time = DEFAULT_FADE_TIME, float delay = 0f, float _fadeOutTime = 0f)
        {
            return StartOperation(_canvasGroup, MethodRegion.Activation, FadeInCO(_canvasGroup, 1f, time, delay, _fadeOutTime, 0f));
        }

        /// <summary>
        /// ObjectActivation on the object's CanvasGroup (one is added when it has none).
        /// </summary>
        public static Coroutine ObjectActivation(this GameObject _gameObject, float time = DEFAULT_FADE_TIME, float delay = 0f, float _fadeOutTime = 0f)
        {
            return ObjectActivation(CanvasGroupOf(_gameObject), time, delay, _fadeOutTime);
        }

        /// <summary>
        /// After `delay` seconds makes the group non-interactive and fades it out over `time`.
        /// </summary>
        public static Coroutine ObjectDeactivation(this CanvasGroup _canvasGroup, float delay = 0f, float time = DEFAULT_FADE_TIME)
        {
            return StartOperation(_canvasGroup, MethodRegion.Activation, FadeOutCO(_canvasGroup, 1f, delay, time, 0f));
        }

        /// <summary>
        /// ObjectDeactivation on the object's CanvasGroup (one is added when it has none).
        /// </summary>
        public static Coroutine ObjectDeactivation(this GameObject _gameObject, float delay = 0f, float time = DEFAULT_FADE_TIME)
        {
            return ObjectDeactivation(CanvasGroupOf(_gameObject), delay, time);
        }

        /// <summary>
        /// Fades the group in to _maxAlpha over _fadeInTime; when _fadeOutTime is above zero it then waits
        /// _waitTime and fades out to _minAlpha over _fadeOutTime.
        /// </summary>
        public static Coroutine ObjectEnhancedActivation(this CanvasGroup _canvasGroup, float _maxAlpha, float _fadeInTime, float _waitTime = 0f, float _fadeOutTime = 0f, float _minAlpha = 0f)
        {
            return StartOperation(_canvasGroup, MethodRegion.Activation, FadeInCO(_canvasGroup, _maxAlpha, _fadeInTime, _waitTime, _fadeOutTime, _minAlpha));
        }

        /// <summary>
        /// After _delay fades the group out from at most _maxAlpha to _minAlpha over _fadeOutTime.
        /// </summary>
        public static Coroutine ObjectEnhancedDeactivation(this CanvasGroup _canvasGroup, float _maxAlpha, float _delay, float _fadeOutTime, float _minAlpha = 0f)
        {
            return StartOperation(_canvasGroup, MethodRegion.Activation, FadeOutCO(_canvasGroup, _maxAlpha, _delay, _fadeOutTime, _minAlpha));
        }

        /// <summary>
        /// Blinks the image's alpha between 0 and 1 for _duration seconds (forever with infinity), then hides it.
        /// </summary>
        public static Coroutine BlinkAlpha(Image _image, float _duration)
        {
            return StartOperation(_image, MethodRegion.Activation, BlinkAlphaCO(_image, _duration));
        }

        private static IEnumerator FadeInCO(CanvasGroup _canvasGroup, float _maxAlpha, float _fadeInTime, float _waitTime, float _fadeOutTime, float _minAlpha)
        {
            _canvasGroup.interactable = true;
            _canvasGroup.blocksRaycasts = true;
            float from = _canvasGroup.alpha;
            yield return Tween(_canvasGroup, _fadeInTime, _t => _canvasGroup.alpha = Mathf.Lerp(from, _maxAlpha, _t));

            if (_fadeOutTime > 0f)
            {
                yield return FadeOutCO(_canvasGroup, _maxAlpha, _waitTime, _fadeOutTime, _minAlpha);
            }
        }

        private static IEnumerator FadeOutCO(CanvasGroup _canvasGroup, float _maxAlpha, float _delay, float _fadeOutTime, float _minAlpha)
        {
            yield return Wait(_delay);
            if (_canvasGroup == null)
            {
                yield break;
            }

            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            float from = Mathf.Min(_canvasGroup.alpha, _maxAlpha);
            yield return Tween(_canvasGroup, _fadeOutTime, _t => _canvasGroup.alpha = Mathf.Lerp(from, _minAlpha, _t));
        }

        private static IEnumerator BlinkAlphaCO(Image _image, float _duration)
        {
            float startTime = Time.realtimeSinceStartup;
            while (_image != null && Time.realtimeSinceStartup - startTime < _duration)
            {
                float phase = (Time.realtimeSinceStartup - startTime) / BLINK_HALF_PERIOD % 2f;
                SetAlpha(_image, phase < 1f ? phase : 2f - phase);
                yield return null;
            }

            if (_image != null)
            {
                SetAlpha(_image, 0f);
            }
        }

        #endregion

        #region SCALING AND MOVING

        /// <summary>
        /// Scales the object from its current scale to _maxScale over _scaleInTime; when _scaleOutTime is
        /// above zero it then waits _waitTime and scales down to _minScale over _scaleOutTime.
        /// </summary>
        public static Coroutine ObjectEnhancedScalingIn(this GameObject _gameObject, float _maxScale, float _scaleInTime, float _waitTime = 0f, float _scaleOutTime = 0f, float _minScale = 0f)
        {
            return StartOperation(_gameObject.transform, MethodRegion.Scale, ScalingInCO(_gameObject.transform, _maxScale, _scaleInTime, _waitTime, _scaleOutTime, _minScale));
        }

        /// <summary>
        /// After _delay scales the object from at most _maxScale down to _minScale over _scaleOutTime.
        /// </summary>
        public static Coroutine ObjectEnhancedScalingOut(this GameObject _gameObject, float _maxScale, float _delay, float _scaleOutTime, float _minScale = 0f)
        {
            return StartOperation(_gameObject.transform, MethodRegion.Scale, ScalingOutCO(_gameObject.transform, _maxScale, _delay, _scaleOutTime, _minScale));
        }

        /// <summary>
        /// Scales the rect from _from to _to over _time.
        /// </summary>
        public static Coroutine ScaleObject(RectTransform _rectTransform, float _time, Vector3 _from, Vector3 _to)
        {
            return StartOperation(_rectTransform, MethodRegion.Scale, Tween(_rectTransform, _time, _t => _rectTransform.localScale = Vector3.Lerp(_from, _to, _t)));
        }

        /// <summary>
        /// Moves the object to the target object's position over _time, starting from _movePositionTrans's
        /// position when given, else from where it is.
        /// </summary>
        public static Coroutine ObjectMoving(GameObject _gameObject, GameObject _target, float _time, GameObject _movePositionTrans = null)
        {
            Transform moved = _gameObject.transform;
            Vector3 from = _movePositionTrans != null ? _movePositionTrans.transform.position : moved.position;
            return StartOperation(moved, MethodRegion.Moving, Tween(moved, _time, _t => moved.position = Vector3.Lerp(from, _target.transform.position, _t)));
        }

        /// <summary>
        /// Moves the object from where it is to the position over _time.
        /// </summary>
        public static Coroutine ObjectMoving(GameObject _gameObject, Vector3 _position, float _time)
        {
            Transform moved = _gameObject.transform;
            Vector3 from = moved.position;
            return StartOperation(moved, MethodRegion.Moving, Tween(moved, _time, _t => moved.position = Vector3.Lerp(from, _position, _t)));
        }

        private static IEnumerator ScalingInCO(Transform _transform, float _maxScale, float _scaleInTime, float _waitTime, float _scaleOutTime, float _minScale)
        {
            Vector3 from = _transform.localScale;
            yield return Tween(_transform, _scaleInTime, _t => _transform.localScale = Vector3.Lerp(from, Vector3.one * _maxScale, _t));

            if (_scaleOutTime > 0f)
            {
                yield return ScalingOutCO(_transform, _maxScale, _waitTime, _scaleOutTime, _minScale);
            }
        }

        private static IEnumerator ScalingOutCO(Transform _transform, float _maxScale, float _delay, float _scaleOutTime, float _minScale)
        {
            yield return Wait(_delay);
            if (_transform == null)
            {
                yield break;
            }

            Vector3 from = _transform.localScale.x > _maxScale ? Vector3.one * _maxScale : _transform.localScale;
            yield return Tween(_transform, _scaleOutTime, _t => _transform.localScale = Vector3.Lerp(from, Vector3.one * _minScale, _t));
        }

        #endregion

        #region VALUES AND TEXT

        /// <summary>
        /// Counts the number shown by the text to _newValue over _time (after _delay); _curvePower shapes
        /// the pace (1 is even).
        /// </summary>
        public static Coroutine SmoothVariation(Text _text, int _newValue, float _time, float _curvePower = 1f, float _delay = 0f)
        {
            return StartOperation(_text, MethodRegion.SmoothVariationText, SmoothTextCO(_text, _newValue, _time, _curvePower, _delay));
        }

        /// <summary>
        /// Moves the image's fill amount to _newValue over _time (after _delay); _curvePower shapes the pace (1 is even).
        /// </summary>
        public static Coroutine SmoothVariation(Image _image, float _newValue, float _time, float _curvePower = 1f, float _delay = 0f)
        {
            return StartOperation(_image, MethodRegion.SmoothVariationImage, SmoothImageCO(_image, _newValue, _time, _curvePower, _delay));
        }

        /// <summary>
        /// Fills the image from _from to _to over _time.
        /// </summary>
        public static Coroutine FillAmountImage(Image _image, float _time, float _from, float _to)
        {
            return StartOperation(_image, MethodRegion.SmoothVariationImage, Tween(_image, _time, _t => _image.fillAmount = Mathf.Lerp(_from, _to, _t)));
        }

        /// <summary>
        /// Appends the string to the text one character every _timePerCharacter seconds.
        /// </summary>
        public static Coroutine WriteTextInTypewriterStyle(Text _text, string _string, float _timePerCharacter)
        {
            return StartOperation(_text, MethodRegion.SmoothVariationText, TypewriterCO(_text, _string, _timePerCharacter));
        }

        private static IEnumerator SmoothTextCO(Text _text, int _newValue, float _time, float _curvePower, float _delay)
        {
            yield return Wait(_delay);
            if (_text == null)
            {
                yield break;
            }

            int from = int.TryParse(_text.text, out int shown) ? shown : _newValue;
            yield return Tween(_text, _time, _t => _text.text = Mathf.RoundToInt(Mathf.Lerp(from, _newValue, Mathf.Pow(_t, _curvePower))).ToString());
        }

        private static IEnumerator SmoothImageCO(Image _image, float _newValue, float _time, float _curvePower, float _delay)
        {
            yield return Wait(_delay);
            if (_image == null)
            {
                yield break;
            }

            float from = _image.fillAmount;
            yield return Tween(_image, _time, _t => _image.fillAmount = Mathf.Lerp(from, _newValue, Mathf.Pow(_t, _curvePower)));
        }

        private static IEnumerator TypewriterCO(Text _text, string _string, float _timePerCharacter)
        {
            foreach (char character in _string ?? string.Empty)
            {
                if (_text == null)
                {
                    yield break;
                }

                _text.text += character;
                yield return Wait(_timePerCharacter);
            }
        }

        #endregion

        #region INTERACTION AND STOPPING

        /// <summary>
        /// Leaves only this button interactable among the active buttons.
        /// </summary>
        public static void AllowSpecificInteraction(Button _button)
        {
            foreach (Button button in Object.FindObjectsOfType<Button>())
            {
                button.interactable = button == _button;
            }
            _button.interactable = true;
        }

        /// <summary>
        /// Stops an operation started by this class.
        /// </summary>
        public static void StopUiCoroutine(Coroutine _coroutine)
        {
            if (_coroutine == null)
            {
                return;
            }

            Operation operation = operations.Find(_operation => _operation.coroutine == _coroutine);
            if (operation != null)
            {
                Stop(operation);
            }
            else
            {
                CoroutineHost.Instance.StopCoroutine(_coroutine);
            }
        }

        #endregion

        #region IMPLEMENTATION

        private static Coroutine StartOperation(Object _target, MethodRegion _region, IEnumerator _routine)
        {
            Operation previous = operations.Find(_operation => ReferenceEquals(_operation.target, _target) && _operation.region == _region);
            if (previous != null)
            {
                Stop(previous);
            }

            Operation operation = new Operation { target = _target, region = _region, host = CoroutineHost.Instance };
            operations.Add(operation);
            operation.coroutine = operation.host.StartCoroutine(RunOperation(operation, _routine));
            return operation.coroutine;
        }

        /// <summary>
        /// Runs the routine with its nested routines flattened, so that a zero-time step happens at once.
        /// </summary>
        private static IEnumerator RunOperation(Operation _operation, IEnumerator _routine)
        {
            Stack<IEnumerator> routines = new Stack<IEnumerator>();
            routines.Push(_routine);
            while (routines.Count > 0)
            {
                IEnumerator top = routines.Peek();
                if (!top.MoveNext())
                {
                    routines.Pop();
                }
                else if (top.Current is IEnumerator nested)
                {
                    routines.Push(nested);
                }
                else
                {
                    yield return top.Current;
                }
            }

            _operation.finished = true;
            operations.Remove(_operation);
        }

        private static void Stop(Operation _operation)
        {
            operations.Remove(_operation);
            if (!_operation.finished && _operation.host != null && _operation.coroutine != null)
            {
                _operation.host.StopCoroutine(_operation.coroutine);
            }
        }

        private static void StopOperationsOfDestroyedObjects()
        {
            foreach (Operation operation in operations.ToArray())
            {
                if (operation.target == null || operation.host == null)
                {
                    Stop(operation);
                }
            }
        }

        private static IEnumerator Tween(Object _target, float _time, Action<float> _step)
        {
            for (float elapsed = 0f; elapsed < _time; elapsed += Time.unscaledDeltaTime)
            {
                if (_target == null)
                {
                    yield break;
                }

                _step(elapsed / _time);
                yield return null;
            }

            if (_target != null)
            {
                _step(1f);
            }
        }

        private static IEnumerator Wait(float _time)
        {
            if (_time > 0f)
            {
                yield return new WaitForSecondsRealtime(_time);
            }
        }

        private static CanvasGroup CanvasGroupOf(GameObject _gameObject)
        {
            CanvasGroup canvasGroup = _gameObject.GetComponent<CanvasGroup>();
            return canvasGroup != null ? canvasGroup : _gameObject.AddComponent<CanvasGroup>();
        }

        private static void SetAlpha(Graphic _graphic, float _alpha)
        {
            Color color = _graphic.color;
            color.a = _alpha;
            _graphic.color = color;
        }

        #endregion
    }
}
