/*
 * Fills the save slot panel. For each slot it finds PlayerStats and DungeonStatistic data, either
 * from the remote string returned by GetSaveSlotRequest or from encrypted JSON files under
 * persistentDataPath/Save/Data_i. It then shows the class icon, completion percentage and level,
 * or marks the slot empty. showLocalProgress, set per slot through ShowLocalProgress, makes a slot
 * that has remote data read the local files instead. Clicking a slot sets the save version,
 * disables UI interaction, loads the slot data and hides the panel.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using JsonHelper = Package.CustomLibrary.Implementation.UtilitiesGen.JsonHelper;

public class ManagerSaveSlots : ManagerBaseClass
{
    /// <summary>
    /// Maps a class choice to its icon; Array.Find in SlotsInitialization expects an entry for
    /// every class a save can hold other than None.
    /// </summary>
    public ClassSprite[] sprites;
    /// <summary>
    /// One entry per displayed slot; the entry's index is also the slot number used for remote
    /// requests and Data_ folder names.
    /// </summary>
    public SaveSlotClass[] slots;
    private CanvasGroup canvasGroup;

    public bool[] showLocalProgress;
    #region PRIVATE CLASS
    [Serializable]
    public class ClassSprite
    {
        public ClassWarriorRogueMage myClass;
        public Sprite sprite;
    }

    [Serializable]
    public class SaveSlotClass
    {
        public GameObject firstRow;
        public GameObject playerLevelGO;
        public GameObject empty;
        public Image classImage;
        public Text completion, playerLevel;
        public Button button;
    }
    #endregion

    protected override void PreInitialization ()
    {
        base.PreInitialization ();

        canvasGroup = GetComponent<CanvasGroup> ();

        if (canvasGroup == null)
        {
            Debug.LogError ("ManagerSaveSlots have a null public reference, please fix it" + "\n");
            return;
        }

        // Sized for three slots, indexed by the same i as slots in SlotsInitialization.
        showLocalProgress = new bool[] { false, false, false };

        UtilitiesUI.ObjectDeactivation (canvasGroup, 0, 0);
    }

    protected override void AddEvents ()
    {
        base.AddEvents ();

        EventManager.AddEvent (SaveSlotsTopics.ShowSlotsPanel, true);
        EventManager.AddEvent (SaveSlotsTopics.HideSlotsPanel, true);
        EventManager.AddEvent (SaveSlotsTopics.SlotsInitialization, true);
        EventManager.AddEvent<int> (SaveSlotsTopics.ShowLocalProgress, TopicType.Event, true);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();

        // The main authentication panel is hidden right away, while CallMethod receives 0.6 for
        // hiding the loading card and 0.8 for fading the slots in.
        EventManager.AddListener (SaveSlotsTopics.ShowSlotsPanel, delegate
        {
            UtilitiesGen.CallMethod (0.6f, delegate
            {
                EventManager.Invoke (LoadingCard_Topics.HideFeedback);
            });

            EventManager.Invoke (AuthenticationFeedbackTopics.ManageMainPanel, false);

            UtilitiesGen.CallMethod (0.8f, delegate
            {
                UtilitiesUI.ObjectActivation (canvasGroup, ConstantValues.FADEINTIME);
            });
        });

        EventManager.AddListener (SaveSlotsTopics.HideSlotsPanel, delegate
        {
            UtilitiesUI.ObjectDeactivation (canvasGroup, 0, ConstantValues.FADEOUTTIME);
        });


        // Rebuilds every slot's display. For each i the remote text is fetched first, and whether
        // it is empty chooses among three sources: local files only, local files when flagged, or
        // the remote text.
        EventManager.AddListener (SaveSlotsTopics.SlotsInitialization, delegate
        {
            string gamesparksSavedData = string.Empty;
            bool slot_is_complete = false;
            DungeonStatistic[] dungeonSettings = null;

            for (int i = 0; i < slots.Length; i++)
            {
                // Cleared for each slot so the previous slot's dungeon data is never reused.
                dungeonSettings = null;

                //Find start with empty remote content
                gamesparksSavedData = EventManager.Invoke<string, int> (GameSparksTopics.GetSaveSlotRequest, i);

                PlayerStats remotePlayerStats = null;
                // Empty remote text means only a local PlayerStats file can fill this slot;
                // dungeon data for it is read later, once PlayerStats is known.
                if (gamesparksSavedData == string.Empty)//Empty
                {
                    //Check if there's any save inside the device
                    string local_Folder = Application.persistentDataPath + "/Save/Data_" + i + "/PlayerStats.json";
                    if (File.Exists (local_Folder))
                    {
                        StreamReader reader_1 = new StreamReader (local_Folder, Encoding.UTF8);
                        // Files are stored encrypted, and the decrypted text is the JSON that
                        // JsonHelper parses.
                        string local_concatString = EncryptionHelper.Decrypt (reader_1.ReadToEnd ());
                        reader_1.Close ();

                        remotePlayerStats = JsonHelper.FromJson<PlayerStats> (local_concatString);
                        Debug.Log ("Slot_" + i + " has local PlayerStats data.\n");
                    }
                    else
                    {
                        Debug.Log ("Slot_" + i + " has NO local PlayerStats data.\n");
                        remotePlayerStats = null;
                    }
                }
                else // Local or Remote
                {
                    // Set through ShowLocalProgress, this flag makes the slot use the device files
                    // even though remote data exists.
                    if (showLocalProgress[i]) //Local
                    {
                        Debug.Log ("Slot_" + i + ": ONLINE - LOCAL\n");

                        //PlayerStats
                        string local_Folder = Application.persistentDataPath + "/Save/Data_" + i + "/PlayerStats.json";
                        if (File.Exists (local_Folder))
                        {
                            StreamReader reader_1 = new StreamReader (local_Folder, Encoding.UTF8);
                            string local_concatString = EncryptionHelper.Decrypt (reader_1.ReadToEnd ());
                            reader_1.Close ();

                            remotePlayerStats = JsonHelper.FromJson<PlayerStats> (local_concatString);
                        }
                        else
                            remotePlayerStats = null;

                        //DungeonStatistic
                        local_Folder = Application.persistentDataPath + "/Save/Data_" + i + "/DungeonSettings.json";
                        if (File.Exists (local_Folder))
                        {
                            StreamReader reader_2 = new StreamReader (local_Folder, Encoding.UTF8);
                            string local_concatString = EncryptionHelper.Decrypt (reader_2.ReadToEnd ());
                            reader_2.Close ();

                            dungeonSettings = JsonHelper.FromJson<DungeonStatistic[]> (local_concatString);
                        }
                        else
                            dungeonSettings = null;
                    }
                    else//Remote
                    {
                        Debug.Log ("Slot_" + i + ": ONLINE - REMOTE\n");

                        //DungeonStatistic
                        if (gamesparksSavedData.Contains ("DungeonSettings"))
                            dungeonSettings = JsonHelper.FromJson<DungeonStatistic[]> (GetSaveContent (gamesparksSavedData, "DungeonSettings"));
                        else
                            dungeonSettings = null;

                        //PlayerStats
                        if (gamesparksSavedData.Contains ("PlayerStats"))
                            remotePlayerStats = JsonHelper.FromJson<PlayerStats> (GetSaveContent (gamesparksSavedData, "PlayerStats"));
                        else
                            remotePlayerStats = null;
                    }
                }

                //Positive check means that there's a valid save
                slot_is_complete = gamesparksSavedData != string.Empty ? gamesparksSavedData.Contains ("Count\"") : remotePlayerStats != null;

                // A slot counts as filled when non-empty remote text contains Count" or, with no
                // remote text, when local PlayerStats were read. This choice toggles the first
                // row, the level and the empty marker.
                slots[i].firstRow.SetActive (slot_is_complete);
                slots[i].playerLevelGO.SetActive (slot_is_complete);

                slots[i].empty.SetActive (!slot_is_complete);

                //Only PlayerStats are required
                if (remotePlayerStats != null)
                {
                    // A class choice of None hides the icon by setting its alpha to 0 instead of
                    // picking a sprite.
                    if (remotePlayerStats.ClassChoice == ClassWarriorRogueMage.None)
                        slots[i].classImage.color = new Color (1, 1, 1, 0);
                    else
                    {
                        slots[i].classImage.sprite = Array.Find
                             (sprites, (ClassSprite classSprite) => { return classSprite.myClass.Equals (remotePlayerStats.ClassChoice); }).sprite;
                        slots[i].classImage.color = Color.white;
                    }

                    //DungeonSettings
                    if (gamesparksSavedData == string.Empty)
                    {
                        // With no remote text, completion comes from the local DungeonSettings
                        // file when present, loaded here unless already parsed. Without that file
                        // the slot shows 0% and Lv. 1.
                        string local_Folder = Application.persistentDataPath + "/Save/Data_" + i + "/DungeonSettings.json";
                        if (File.Exists (local_Folder))
                        {
                            if (dungeonSettings == null)
                            {
                                //Dungeon
                                StreamReader reader2 = new StreamReader (local_Folder, Encoding.UTF8);
                                string local_concatString_2 = EncryptionHelper.Decrypt (reader2.ReadToEnd ());
                                reader2.Close ();
                                dungeonSettings = JsonHelper.FromJson<DungeonStatistic[]> (local_concatString_2);
                            }

                            //Calculate completion
                            float remote_result = dungeonSettings.Sum ((dungeon) => { return dungeon.CompletionPercent; });
                            float max_result = dungeonSettings.Length * 100;

                            // Completion averages CompletionPercent: three dungeons at 100, 50 and
                            // 0 sum to 150 of 300, giving 50%. The int cast truncates, so 66.6
                            // shows as 66%.
                            slots[i].completion.text = (int)((remote_result / max_result) * 100) + "%";

                            //Set player level
                            slots[i].playerLevel.text = "Lv. " + remotePlayerStats.PlayerExperience.CurrentPermanentLevel;
                        }
                        else
                        {
                            slots[i].completion.text = "0%";

                            //Set player level
                            slots[i].playerLevel.text = "Lv. 1";
                        }
                    }
                    else if (gamesparksSavedData.Contains ("DungeonSettings"))
                    {
                        // dungeonSettings is usually already filled by the branch above, from the
                        // file or from the remote text; it is parsed from the remote text here
                        // only when still null.
                        if (dungeonSettings == null)
                            dungeonSettings = JsonHelper.FromJson<DungeonStatistic[]> (GetSaveContent (gamesparksSavedData, "DungeonSettings"));

                        //Calculate completion
                        float result = dungeonSettings.Sum ((dungeon) => { return dungeon.CompletionPercent; });
                        float max_result = dungeonSettings.Length * 100;

                        slots[i].completion.text = (int)((result / max_result) * 100) + "%";

                        //Set player level
                        slots[i].playerLevel.text = "Lv. " + remotePlayerStats.PlayerExperience.CurrentPermanentLevel;
                    }
                    else
                    {
                        slots[i].completion.text = "0%";

                        //Set player level
                        slots[i].playerLevel.text = "Lv. 1";
                    }
                }

                //Add listener for confirm panels
                int temp_index = i;
                // temp_index copies i because a lambda capturing a for loop's variable would see
                // its final value when the button is clicked.
                slots[i].button.onClick.AddListener (delegate
                {
                    Debug.Log ("Slot loaded: " + temp_index + "\n");

                    // The slot index selects the save version before the GameSparks data for it is
                    // loaded.
                    EventManager.Invoke (SaveVersionTopics.SetSaveVersion, temp_index);
                    EventManager.Invoke (Topic.DisableUiInteractions);

                    EventManager.Invoke (GameSparksTopics.LoadSlotData);
                    EventManager.Invoke (SaveSlotsTopics.HideSlotsPanel);
                });
            }

            // UI interaction is enabled again once all slots are filled.
            EventManager.Invoke (Topic.EnableUiInteractions);
        });

        EventManager.AddListener (SaveSlotsTopics.ShowLocalProgress, delegate (int _value)
        {
            // Only ever sets the flag; it takes effect on the next SlotsInitialization.
            showLocalProgress[_value] = true;
        });
    }

    /// <summary>
    /// Cuts one section out of the remote save text. After the key it skips three characters, takes
    /// the text up to and including the first } that is followed by a quote, and turns escaped
    /// quotes into plain ones.
    /// </summary>
    public string GetSaveContent (string remoteContent, string _shortCode)
    {
        //For saves where there's an error
        if (!remoteContent.Contains (_shortCode))
            return string.Empty;

        // For {"PlayerStats":"{\"a\":1}"} and the key PlayerStats, the skip lands on {\"a\":1}"}
        // and the result is {"a":1}.
        string local_result = remoteContent.Substring (remoteContent.IndexOf (_shortCode) + _shortCode.Length + "\".\"".Length);
        return local_result.Substring (0, local_result.IndexOf ("}\"") + 1).Replace ("\\\"", "\""); //Set this to compatibility
    }
}
