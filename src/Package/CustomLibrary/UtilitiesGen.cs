using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Package.CustomLibrary.Implementation;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JsonHelper = Package.CustomLibrary.Implementation.UtilitiesGen.JsonHelper;
using Object = UnityEngine.Object;

namespace Package.CustomLibrary
{
    /// <summary>
    /// General helpers: delayed calls, enum conversions by member name, list helpers, deep copies,
    /// coroutines on the hidden host, the save files and scene loading.
    /// </summary>
    public static class UtilitiesGen
    {
        private const string SAVE_FOLDER = "/Save/Data_";
        private const string SAVE_EXTENSION = ".json";
        private const float ASYNC_LOAD_END = 0.9f;

        private static readonly List<Coroutine> customCoroutines = new List<Coroutine>();
        private static CoroutineHost customCoroutinesHost;

        static UtilitiesGen()
        {
            EventManager.EventManager.AddEvent(TopicName.LibraryGenGarbageCollector);
            EventManager.EventManager.AddListener(TopicName.LibraryGenGarbageCollector, StopCustomCoroutines);
        }

        #region CALLS AND COROUTINES

        /// <summary>
        /// Calls the method after _time seconds of real time; the call survives scene loads.
        /// </summary>
        public static void CallMethod(float _time, Action _method)
        {
            CoroutineHost.Instance.StartCoroutine(CallMethodCO(_time, _method));
        }

        private static IEnumerator CallMethodCO(float _time, Action _method)
        {
            yield return new WaitForSecondsRealtime(_time);
            _method();
        }

        /// <summary>
        /// Runs the coroutine on the hidden host; it is stopped at the next scene change made by LoadScene.
        /// </summary>
        public static Coroutine CustomStartCoroutine(IEnumerator _routine)
        {
            CoroutineHost host = CoroutineHost.Instance;
            if (host != customCoroutinesHost)
            {
                customCoroutines.Clear();
                customCoroutinesHost = host;
            }

            Coroutine coroutine = host.StartCoroutine(_routine);
            customCoroutines.Add(coroutine);
            return coroutine;
        }

        private static void StopCustomCoroutines()
        {
            if (customCoroutinesHost != null)
            {
                foreach (Coroutine coroutine in customCoroutines)
                {
                    if (coroutine != null)
                    {
                        customCoroutinesHost.StopCoroutine(coroutine);
                    }
                }
            }
            customCoroutines.Clear();
        }

        /// <summary>
        /// Instantiates the original as a child of the parent.
        /// </summary>
        public static GameObject CustomInstantiate(GameObject _original, Transform _parent)
        {
            return Object.Instantiate(_original, _parent);
        }

        #endregion

        #region ENUMS

        /// <summary>
        /// Converts an enum value to the member of T with the same name (default when T has none).
        /// </summary>
        public static T EnumConverterVariant<T>(this Enum _value) where T : struct, Enum
        {
            return EnumConverterVariant<T>(_value.ToString());
        }

        /// <summary>
        /// Converts a name to the member of T with that name (default when T has none).
        /// </summary>
        public static T EnumConverterVariant<T>(this string _name) where T : struct, Enum
        {
            return Enum.IsDefined(typeof(T), _name) ? (T)Enum.Parse(typeof(T), _name) : default;
        }

        /// <summary>
        /// Converts an enum value to the member of T with the same name; _fallback (which also gives T) when there is none.
        /// </summary>
        public static T EnumConverter<T>(this Enum _value, T _fallback) where T : struct, Enum
        {
            return EnumConversionIsPossible(_value, _fallback) ? (T)Enum.Parse(typeof(T), _value.ToString()) : _fallback;
        }

        /// <summary>
        /// Whether T (given by _typeHint) has a member named like the value.
        /// </summary>
        public static bool EnumConversionIsPossible<T>(this Enum _value, T _typeHint) where T : struct, Enum
        {
            return Enum.IsDefined(typeof(T), _value.ToString());
        }

        /// <summary>
        /// Every member of T in declaration order.
        /// </summary>
        public static T[] GetEnumValues<T>() where T : struct, Enum
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// The member's name as words: "SpidersCave" gives "Spiders Cave", underscores become spaces.
        /// </summary>
        public static string GetStringFromEnum(this Enum _value)
        {
            string name = _value.ToString().Replace('_', ' ');
            StringBuilder words = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                {
                    words.Append(' ');
                }
                words.Append(name[i]);
            }
            return words.ToString();
        }

        #endregion

        #region LISTS AND COPIES

        /// <summary>
        /// A list of the given items that are not null; null when none is left.
        /// </summary>
        public static List<T> FillList<T>(params T[] _items)
        {
            List<T> list = new List<T>();
            foreach (T item in _items)
            {
                if (item != null)
                {
                    list.Add(item);
                }
            }
            return list.Count == 0 ? null : list;
        }

        /// <summary>
        /// A new list with the same items in random order.
        /// </summary>
        public static List<T> Shuffle<T>(List<T> _list)
        {
            List<T> shuffled = new List<T>(_list);
            for (int i = shuffled.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = shuffled[i];
                shuffled[i] = shuffled[j];
                shuffled[j] = swap;
            }
            return shuffled;
        }

        /// <summary>
        /// A deep copy of a [Serializable] graph: every field is copied (shared references and cycles kept),
        /// [NonSerialized] fields are left at their default, engine objects are shared, not copied.
        /// </summary>
        public static T DeepClone<T>(this T _source)
        {
            return (T)CloneObject(_source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object CloneObject(object _source, Dictionary<object, object> _copies)
        {
            if (_source == null)
            {
                return null;
            }

            Type type = _source.GetType();
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || _source is Object || _source is Delegate || _source is Type || _source is MemberInfo)
            {
                return _source;
            }

            if (!type.IsValueType && _copies.TryGetValue(_source, out object done))
            {
                return done;
            }

            if (type.IsArray)
            {
                Array sourceArray = (Array)_source;
                Array copyArray = (Array)sourceArray.Clone();
                _copies.Add(_source, copyArray);
                if (!type.GetElementType().IsPrimitive)
                {
                    int[] index = new int[sourceArray.Rank];
                    CloneArrayElements(sourceArray, copyArray, index, 0, _copies);
                }
                return copyArray;
            }

            object copy = RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType)
            {
                _copies.Add(_source, copy);
            }

            for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
            {
                foreach (FieldInfo field in level.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                    {
                        field.SetValue(copy, CloneObject(field.GetValue(_source), _copies));
                    }
                }
            }
            return copy;
        }

        private static void CloneArrayElements(Array _source, Array _copy, int[] _index, int _dimension, Dictionary<object, object> _copies)
        {
            for (int i = _source.GetLowerBound(_dimension); i <= _source.GetUpperBound(_dimension); i++)
            {
                _index[_dimension] = i;
                if (_dimension + 1 < _source.Rank)
                {
                    CloneArrayElements(_source, _copy, _index, _dimension + 1, _copies);
                }
                else
                {
                    _copy.SetValue(CloneObject(_source.GetValue(_index), _copies), _index);
                }
            }
        }

        #endregion

        #region SAVE FILES

        /// <summary>
        /// Writes the data to persistentDataPath/Save/Data_{slot}/{file name}.json, encrypted JSON;
        /// the slot comes from SaveVersionTopics.GetSaveVersion.
        /// </summary>
        public static void WritingToFile<T>(Enum _fileName, T _data)
        {
            string path = SaveFilePath(_fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, EncryptionHelper.Encrypt(JsonHelper.ToJson(_data)), Encoding.UTF8);
        }

        /// <summary>
        /// Reads data written by WritingToFile; a missing or unreadable file gives default.
        /// </summary>
        public static T ReadingByFile<T>(Enum _fileName)
        {
            string path = SaveFilePath(_fileName);
            if (!File.Exists(path))
            {
                return default;
            }

            try
            {
                return JsonHelper.FromJson<T>(EncryptionHelper.Decrypt(File.ReadAllText(path, Encoding.UTF8)));
            }
            catch (Exception exception)
            {
                Debug.LogWarning("UtilitiesGen: " + path + " is unreadable: " + exception.Message + "\n");
                return default;
            }
        }

        private static string SaveFilePath(Enum _fileName)
        {
            int slot = EventManager.EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion);
            return Application.persistentDataPath + SAVE_FOLDER + slot + "/" + _fileName + SAVE_EXTENSION;
        }

        #endregion

        #region SCENES

        /// <summary>
        /// Loads the scene asynchronously: removes the topics flagged for a scene change, honours
        /// minTotalTime (the new scene shows no sooner), fills the optional image (fillAmount) and text
        /// (percent) with the progress. An additive load keeps the current scene until the new one is
        /// loaded, makes the new one active, waits extraWaitTime and then unloads the scene that was active.
        /// </summary>
        public static void LoadScene(SceneName _sceneName, LoadSceneMode _loadSceneMode = LoadSceneMode.Single, float minTotalTime = 0f, float extraWaitTime = 0f, Image _progressImage = null, Text _progressText = null)
        {
            CoroutineHost.Instance.StartCoroutine(LoadSceneCO(BuildSceneName(_sceneName), _loadSceneMode, minTotalTime, extraWaitTime, _progressImage, _progressText));
        }

        private static IEnumerator LoadSceneCO(string _sceneName, LoadSceneMode _loadSceneMode, float _minTotalTime, float _extraWaitTime, Image _progressImage, Text _progressText)
        {
            float startTime = Time.realtimeSinceStartup;
            Scene previousScene = SceneManager.GetActiveScene();
            AsyncOperation operation = null;

            if (_loadSceneMode == LoadSceneMode.Single)
            {
                // A single load replaces the scene at once, so the minimum time passes before it starts.
                while (Time.realtimeSinceStartup - startTime < _minTotalTime)
                {
                    ShowProgress(_progressImage, _progressText, Progress(startTime, _minTotalTime, null));
                    yield return null;
                }
            }

            LeaveScene();
            operation = SceneManager.LoadSceneAsync(_sceneName, _loadSceneMode);
            while (!operation.isDone || Time.realtimeSinceStartup - startTime < _minTotalTime)
            {
                ShowProgress(_progressImage, _progressText, Progress(startTime, _minTotalTime, operation));
                yield return null;
            }
            ShowProgress(_progressImage, _progressText, 1f);

            if (_loadSceneMode == LoadSceneMode.Additive)
            {
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneName));
                if (_extraWaitTime > 0f)
                {
                    yield return new WaitForSecondsRealtime(_extraWaitTime);
                }

                AsyncOperation unload = SceneManager.UnloadSceneAsync(previousScene);
                while (unload != null && !unload.isDone)
                {
                    yield return null;
                }
            }

            EventManager.EventManager.Invoke(TopicName.LibraryUIGarbageCollector);
            EventManager.EventManager.Invoke(InternalTopics.RemoveListenersFromTopics);
        }

        /// <summary>
        /// What a scene change does before the new scene is loaded: the flagged topics go and the
        /// coroutines started with CustomStartCoroutine stop.
        /// </summary>
        private static void LeaveScene()
        {
            EventManager.EventManager.Invoke(InternalTopics.RemoveTopics);
            EventManager.EventManager.Invoke(TopicName.LibraryGenGarbageCollector);
        }

        private static float Progress(float _startTime, float _minTotalTime, AsyncOperation _operation)
        {
            float timeFraction = _minTotalTime > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - _startTime) / _minTotalTime) : 1f;
            float loadFraction = _operation == null ? 0f : (_operation.isDone ? 1f : Mathf.Clamp01(_operation.progress / ASYNC_LOAD_END));
            return _operation == null ? timeFraction * ASYNC_LOAD_END : Mathf.Min(timeFraction, loadFraction);
        }

        private static void ShowProgress(Image _progressImage, Text _progressText, float _progress)
        {
            if (_progressImage != null)
            {
                _progressImage.fillAmount = _progress;
            }

            if (_progressText != null)
            {
                _progressText.text = Mathf.RoundToInt(_progress * 100f) + "%";
            }
        }

        /// <summary>
        /// The build scene named like the enum member, else the one whose name starts with the member's name and "_".
        /// </summary>
        private static string BuildSceneName(SceneName _sceneName)
        {
            string name = _sceneName.ToString();
            string variant = null;
            for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                string buildName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
                if (buildName == name)
                {
                    return name;
                }

                if (variant == null && buildName.StartsWith(name + "_", StringComparison.Ordinal))
                {
                    variant = buildName;
                }
            }
            return variant ?? name;
        }

        #endregion
    }
}
