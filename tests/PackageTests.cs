/*
 * Tests EventManager topics and listeners, ManagerBaseClass set-up order, and UtilitiesGen scene
 * loading and per-slot save files, using the test-only components declared below. Each test gets a
 * new engine, an empty shared log and its own data folder named by GAME_DATA_DIR, which Dispose
 * removes. The test components write to the static log, so the asserts check what ran and in which
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The author's packages' rules that the jobs rest on: topics, scene-change removal, the managers' set-up order,
    /// the save files per slot and LoadScene's minimum time. Small scenes of test-only objects on the engine stand-in;
    /// the EventManager registry outlives Engine.Reset, so every test uses topics of its own.
    /// </summary>
    public sealed class PackageTests : IDisposable
    {
        /// <summary>
        /// What the test-only objects did, in order.
        /// </summary>
        internal static readonly List<string> log = new List<string>();

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder from this
        /// GUID.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "card-dungeon-tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A fresh engine, log and data folder.
        /// </summary>
        public PackageTests()
        {
            // Set before any save call; the save test expects files under root/Save/Data_<slot>.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", root);
            Engine.Reset();
            log.Clear();
        }

        /// <summary>
        /// Every object destroyed, the data folder gone.
        /// </summary>
        public void Dispose()
        {
            Engine.Reset();
            // Null removes the variable, so later tests see no data folder until they set one.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(root))
            {
                // Deleted recursively; the check covers tests that never wrote a file.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void TopicsAreKeyedByNameAndTheirKindDecidesWhatAnInvokeDoes()
        {
            // A listener added by the string name and one added by the enum of the same name both
            // run on one invoke by string, in the order added, so topics are keyed by name.
            EventManager.AddEvent<int>(PackageTestsTopics.PackageTestsKeyed);
            EventManager.AddListener<int>("PackageTestsKeyed", delegate (int _value) { log.Add("string " + _value); });
            EventManager.AddListener<int>(PackageTestsTopics.PackageTestsKeyed, delegate (int _value) { log.Add("enum " + _value); });
            EventManager.Invoke("PackageTestsKeyed", 7);
            Assert.Equal(new[] { "string 7", "enum 7" }, log);

            EventManager.AddEvent<int>("PackageTests.Function", TopicType.Function);
            // Adding the name again as a plain event does not change it; invoking the function
            // with no listeners gives default(int), just as for a topic never added.
            EventManager.AddEvent("PackageTests.Function");
            Assert.Equal(0, EventManager.Invoke<int>("PackageTests.Function"));
            Assert.Equal(0, EventManager.Invoke<int>("PackageTests.NeverAdded"));
            EventManager.AddListener<int>("PackageTests.Function", delegate { return 1; });
            EventManager.AddListener<int>("PackageTests.Function", delegate { return 2; });
            // With two function listeners the value returned is the last one added.
            Assert.Equal(2, EventManager.Invoke<int>("PackageTests.Function"));

            log.Clear();
            // On an event topic a listener that returns a value still runs; the invoke just drops
            // the result.
            EventManager.AddEvent("PackageTests.EventWithResult");
            EventManager.AddListener<bool>("PackageTests.EventWithResult", delegate { log.Add("called"); return true; });
            EventManager.Invoke("PackageTests.EventWithResult");
            Assert.Equal(new[] { "called" }, log);
        }

        [Fact]
        public void ListenersAreKeptOnceDroppedWithTheirOwnerAndMayChangeDuringAnInvoke()
        {
            BootScenes(null);
            const string topic = "PackageTests.Listeners";
            // Declared before it is assigned so its body can remove itself.
            EventManager.CustomDelegate first = null;
            EventManager.CustomDelegate second = delegate { log.Add("second"); };
            EventManager.CustomDelegate third = delegate { log.Add("third"); };
            first = delegate
            {
                log.Add("first");
                EventManager.RemoveListener(topic, first);
                EventManager.AddListener(topic, third);
            };
            EventManager.AddEvent(topic);
            EventManager.AddListener(topic, first);
            EventManager.AddListener(topic, second);
            // Adding the same delegate twice keeps it once, as the single "second" entry shows.
            EventManager.AddListener(topic, second);
            // Removing a delegate that was never added changes nothing.
            EventManager.RemoveListener(topic, (EventManager.CustomDelegate)delegate { });
            PackageTestsOwner owner = new GameObject("Owner").AddComponent<PackageTestsOwner>();
            owner.Listen(topic);

            EventManager.Invoke(topic);
            // Entries for third are left out, so this assert does not depend on whether a listener
            // added during an invoke runs in that same invoke.
            Assert.Equal(new[] { "first", "second", "Owner", "Owner closure" }, log.Where(_entry => _entry != "third"));

            log.Clear();
            // The owner is destroyed and a frame runs before the next invoke.
            UnityEngine.Object.Destroy(owner.gameObject);
            Engine.Frame();
            EventManager.Invoke(topic);
            // Both owner listeners are gone, including the closure; first removed itself during
            // the earlier invoke and third, which it added, now runs.
            Assert.Equal(new[] { "second", "third" }, log);
        }

        [Fact]
        public void LoadSceneRemovesTheFlaggedTopicsBeforeTheNewSceneCreatesThem()
        {
            BootScenes(() => new GameObject("Flagging").AddComponent<PackageTestsFlaggingManager>());
            // The flagged topic and its listener stand for the scene being left.
            EventManager.AddEvent(PackageTestsFlaggingManager.TOPIC, true);
            EventManager.AddListener(PackageTestsFlaggingManager.TOPIC, delegate { log.Add("old scene"); });
            EventManager.AddEvent("PackageTests.Kept");
            EventManager.AddListener("PackageTests.Kept", delegate { log.Add("kept"); });

            UtilitiesGen.LoadScene(SceneName.Inn);
            // Half a second is enough for the load to finish.
            Engine.Wait(0.5f);
            EventManager.Invoke(PackageTestsFlaggingManager.TOPIC);
            EventManager.Invoke("PackageTests.Kept");

            Assert.Equal("Inn", SceneManager.GetActiveScene().name);
            // The old listener is gone, so the flagged topic was removed before the Inn manager
            // created it again; the unflagged topic kept its listener.
            Assert.Equal(new[] { "new scene", "kept" }, log);
        }

        [Fact]
        public void ManagersSetUpInAwakeAndListenToOtherScenesAfterEverySceneLoad()
        {
            Engine.RegisterScene(0, SceneName.Preloading.ToString(), () =>
            {
                new GameObject("A").AddComponent<PackageTestsLoggingManager>().label = "A";
                new GameObject("B").AddComponent<PackageTestsLoggingManager>().label = "B";
            });
            Engine.RegisterScene(1, SceneName.Inn.ToString(), () => new GameObject("C").AddComponent<PackageTestsLoggingManager>().label = "C");
            Engine.Boot(0);
            // A is kept across loads, while B goes with Preloading.
            UnityEngine.Object.DontDestroyOnLoad(Engine.Find("A"));
            Engine.Frame();
            // Each manager runs its four Awake steps in order, every manager's external-scene
            // listeners follow all Awake steps, and Start comes last.
            Assert.Equal(new[]
            {
                "A PreInitialization", "A AddEvents", "A AddListeners", "A Initialization",
                "B PreInitialization", "B AddEvents", "B AddListeners", "B Initialization",
                "A AddListenersToExternalSceneEvents", "B AddListenersToExternalSceneEvents",
                "A Start", "B Start",
            }, log);

            log.Clear();
            UtilitiesGen.LoadScene(SceneName.Inn);
            Engine.Wait(0.5f);
            // After the load only C runs its Awake steps.
            Assert.Equal(new[] { "C PreInitialization", "C AddEvents", "C AddListeners", "C Initialization" }, log.Take(4));
            // A, which survived, and C both add external listeners, in an order left open by the
            // sort; B no longer exists.
            Assert.Equal(new[] { "A AddListenersToExternalSceneEvents", "C AddListenersToExternalSceneEvents" }, log.Skip(4).Take(2).OrderBy(_entry => _entry));
            Assert.Equal(new[] { "C Start" }, log.Skip(6));
        }

        [Fact]
        public void SaveFilesRoundTripPerSlotAndAMissingOrGarbageFileReadsAsDefault()
        {
            BootScenes(null);
            new GameObject("SaveVersion").AddComponent<ManagerSaveVersion>();
            foreach (int slot in new[] { 1, 2 })
            {
                // The save version chooses the slot, so each write lands in that slot's folder.
                EventManager.Invoke(SaveVersionTopics.SetSaveVersion, slot);
                UtilitiesGen.WritingToFile(PackageTestsFile.PackageTestsSave, new PackageTestsSaveData { gold = slot * 100, cards = new List<string> { "Card" + slot } });
            }

            foreach (int slot in new[] { 1, 2 })
            {
                Assert.True(File.Exists(Path.Combine(root, "Save", "Data_" + slot, "PackageTestsSave.json")));
                EventManager.Invoke(SaveVersionTopics.SetSaveVersion, slot);
                PackageTestsSaveData read = UtilitiesGen.ReadingByFile<PackageTestsSaveData>(PackageTestsFile.PackageTestsSave);
                Assert.Equal(slot * 100, read.gold);
                Assert.Equal(new[] { "Card" + slot }, read.cards);
            }

            EventManager.Invoke(SaveVersionTopics.SetSaveVersion, 3);
            // A slot with no file reads as null.
            Assert.Null(UtilitiesGen.ReadingByFile<PackageTestsSaveData>(PackageTestsFile.PackageTestsSave));
            Directory.CreateDirectory(Path.Combine(root, "Save", "Data_3"));
            File.WriteAllText(Path.Combine(root, "Save", "Data_3", "PackageTestsSave.json"), "not a save file");
            // A file that does not parse also reads as null rather than throwing.
            Assert.Null(UtilitiesGen.ReadingByFile<PackageTestsSaveData>(PackageTestsFile.PackageTestsSave));
        }

        [Theory]
        [InlineData(LoadSceneMode.Single)]
        [InlineData(LoadSceneMode.Additive)]
        public void LoadSceneShowsTheNewSceneNoSoonerThanTheMinimumTime(LoadSceneMode _mode)
        {
            BootScenes(null);
            // A minimum time of 2 s: at 1.8 s Preloading is still active, and at 2.3 s Inn is.
            UtilitiesGen.LoadScene(SceneName.Inn, _mode, 2f);
            Engine.Wait(1.8f);
            Assert.Equal("Preloading", SceneManager.GetActiveScene().name);
            Engine.Wait(0.5f);
            Assert.Equal("Inn", SceneManager.GetActiveScene().name);
            // Preloading is unloaded in both modes, Additive included.
            Assert.False(SceneManager.GetSceneByName("Preloading").IsValid());
        }

        /// <summary>
        /// Boots an empty scene named Preloading (build index 0) with Inn (1) built by _buildInn.
        /// </summary>
        private static void BootScenes(Action _buildInn)
        {
            Engine.RegisterScene(0, SceneName.Preloading.ToString(), () => { });
            // Without a build action Inn is an empty scene.
            Engine.RegisterScene(1, SceneName.Inn.ToString(), _buildInn ?? (() => { }));
            Engine.Boot(0);
            Engine.Frame();
        }
    }

    /// <summary>
    /// A topic named like a string topic of the tests.
    /// </summary>
    public enum PackageTestsTopics
    {
        PackageTestsKeyed,
    }

    /// <summary>
    /// The tests' save file name.
    /// </summary>
    public enum PackageTestsFile
    {
        PackageTestsSave,
    }

    /// <summary>
    /// The tests' saved data.
    /// </summary>
    [Serializable]
    public class PackageTestsSaveData
    {
        /// <summary>
        /// A number to read back.
        /// </summary>
        public int gold;

        /// <summary>
        /// A list to read back.
        /// </summary>
        public List<string> cards;
    }

    /// <summary>
    /// Listens to a topic with a method of its own and with a closure over itself.
    /// </summary>
    public class PackageTestsOwner : MonoBehaviour
    {
        /// <summary>
        /// Adds both listeners to the topic.
        /// </summary>
        public void Listen(string _topic)
        {
            string suffix = " closure";
            EventManager.AddListener(_topic, OnTopic);
            // The closure reads name, so it captures this component; the listener test expects it
            // to be dropped with the object along with OnTopic.
            EventManager.AddListener(_topic, delegate { PackageTests.log.Add(name + suffix); });
        }

        private void OnTopic()
        {
            PackageTests.log.Add(name);
        }
    }

    /// <summary>
    /// A manager that logs each set-up step and its Start under its label.
    /// </summary>
    public class PackageTestsLoggingManager : ManagerBaseClass
    {
        /// <summary>
        /// The name the log lines begin with.
        /// </summary>
        public string label;

        protected override void PreInitialization()
        {
            PackageTests.log.Add(label + " PreInitialization");
        }

        protected override void AddEvents()
        {
            PackageTests.log.Add(label + " AddEvents");
        }

        protected override void AddListeners()
        {
            PackageTests.log.Add(label + " AddListeners");
        }

        protected override void Initialization()
        {
            PackageTests.log.Add(label + " Initialization");
        }

        protected override void AddListenersToExternalSceneEvents()
        {
            PackageTests.log.Add(label + " AddListenersToExternalSceneEvents");
        }

        private void Start()
        {
            PackageTests.log.Add(label + " Start");
        }
    }

    /// <summary>
    /// A manager that creates a topic flagged for removal at the next scene change and listens to it.
    /// </summary>
    public class PackageTestsFlaggingManager : ManagerBaseClass
    {
        /// <summary>
        /// The flagged topic.
        /// </summary>
        public const string TOPIC = "PackageTests.Flagged";

        protected override void AddEvents()
        {
            // Created with the flag that removes the topic at the next scene change.
            EventManager.AddEvent(TOPIC, true);
        }

        protected override void AddListeners()
        {
            // Logs "new scene" so the tests can tell it from a listener left from the scene
            // before.
            EventManager.AddListener(TOPIC, delegate { PackageTests.log.Add("new scene"); });
        }
    }
}
