using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The edit-mode run (`dotnet run --project host -- edit TOOL`): the editor with a scene that holds that edit-mode
    /// tool, enabled, outside play mode. One editor frame runs the Update of its [ExecuteInEditMode] scripts; the logs
    /// go to the console, then every serialized value that the frame changed in the scene and in the assets it reaches.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Opens the tool's scene in edit mode, runs one editor frame and prints what changed. False for an unknown tool.
        /// </summary>
        public static bool EditRun(string _tool)
        {
            Action build = EditScene(_tool);
            if (build == null)
            {
                Console.WriteLine("no such edit-mode tool: " + _tool);
                return false;
            }
            Engine.RegisterScene(0, "EditMode", build);
            Engine.EditMode = true;
            Engine.Boot(0);
            Dictionary<string, KeyValuePair<string, string>> before = Snapshot();
            Engine.Frame();
            Dictionary<string, KeyValuePair<string, string>> after = Snapshot();
            foreach (KeyValuePair<string, KeyValuePair<string, string>> entry in after)
            {
                if (!before.TryGetValue(entry.Key, out KeyValuePair<string, string> old))
                {
                    Console.WriteLine("added " + entry.Value.Key + " = " + entry.Value.Value);
                }
                else if (old.Value != entry.Value.Value)
                {
                    Console.WriteLine("changed " + entry.Value.Key + ": " + old.Value + " -> " + entry.Value.Value);
                }
            }
            foreach (KeyValuePair<string, KeyValuePair<string, string>> entry in before)
            {
                if (!after.ContainsKey(entry.Key))
                {
                    Console.WriteLine("removed " + entry.Value.Key + " (was " + entry.Value.Value + ")");
                }
            }
            return true;
        }

        /// <summary>
        /// The scene of an edit-mode tool: the tool enabled, and the few objects it works on.
        /// </summary>
        static Action EditScene(string _tool)
        {
            switch (_tool)
            {
                case nameof(ManagerCardToolEdit):
                    return () => Set(Add<ManagerCardToolEdit>(), "enable", true);
                case nameof(ValidateDungeonToolEditMode):
                    return () =>
                    {
                        ValidateDungeonToolEditMode tool = Add<ValidateDungeonToolEditMode>();
                        Set(tool, "enable", true);
                        SetLength(tool, "dungeonGenerationData", 1);
                    };
                case nameof(HandlerScriptablesElementNameEditMode):
                    return () => Set(Add<HandlerScriptablesElementNameEditMode>(), "enable", true);
                case nameof(ManagerEditModeDungeonGameCardEffects):
                    return () =>
                    {
                        ManagerEditModeDungeonGameCardEffects tool = Add<ManagerEditModeDungeonGameCardEffects>();
                        Set(tool, "enable", true);
                        Set(tool, "managerDungeonGameCardEffects", SceneData(Add<ManagerDungeonGameCardEffects>()));
                    };
                case nameof(SlotEditInitializer):
                    return () => SlotPair(true);
                case nameof(RepoDeckBuilderClassPanel):
                    return () =>
                    {
                        RepoDeckBuilderClassPanel panel = SlotPair(false).GetComponent<RepoDeckBuilderClassPanel>();
                        panel.enable = true;
                        panel.debugMode = true;
                    };
                case nameof(HandlerAssetsKeeperEditMode):
                    return () =>
                    {
                        Set(Add<HandlerAssetsKeeperEditMode>(), "enable", true);
                        SceneData(Add<PlayerDataInstance>("DefaultData")).gameObject.tag = GameTags.DefaultData.ToString();
                        Add<Text>("Title").gameObject.tag = GameTags.StandardFont.ToString();
                        Add<Text>("LongText").gameObject.tag = GameTags.LongTextFont.ToString();
                        Add<Text>("TitleText").gameObject.tag = GameTags.TitleTextFont.ToString();
                        SlotPair(false);
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// A DeckBuilder panel (the Warrior one, with its repo and manager) with two ability slots (tagged AbilitySlot) and
        /// its links panel (tagged LinksPanel, holding an old link): the second slot depends on the first, and its dependency
        /// still holds the old link with its flag cleared, as DeActivation leaves a saved scene. Returns the panel.
        /// </summary>
        static GameObject SlotPair(bool _enable)
        {
            GameObject panel = Obj("Panel");
            ManagerDeckBuilderClassPanel manager = panel.AddComponent<ManagerDeckBuilderClassPanel>();
            manager.repoDeckBuilderWarrior = panel.AddComponent<RepoDeckBuilderClassPanel>();
            manager.whatPanel = DeckBuilderPanel.Warrior;
            GameObject slots = Obj("Slots", panel);
            GameObject links = Obj("Links", panel);
            links.tag = GameTags.LinksPanel.ToString();
            GameObject oldLink = Obj("Old link", links);
            Image oldFiller = Add<Image>("fillerImage", oldLink);
            oldLink.AddComponent<RepoLink>().fillerImage = oldFiller;
            SlotIdentifier first = Slot(slots, links, AbilityCardEnum.QuickAttack, new Vector3(0, 0, 0), _enable);
            SlotIdentifier second = Slot(slots, links, AbilityCardEnum.Kick, new Vector3(10, 0, 0), _enable);
            second.slotInstanceDependency = new[]
            {
                new SlotInstanceDependency { slotIdentifier = first, sourceTransform = second.transform, destinationTransform = first.transform, linkInstanceFillerImage = oldFiller },
            };
            return panel;
        }

        /// <summary>
        /// One ability slot: its image, identifier, texts and card image, and its SlotEditInitializer.
        /// </summary>
        static SlotIdentifier Slot(GameObject _parent, GameObject _links, AbilityCardEnum _card, Vector3 _position, bool _enable)
        {
            GameObject go = Obj("Slot", _parent);
            go.tag = GameTags.AbilitySlot.ToString();
            go.transform.position = _position;
            go.AddComponent<Image>();
            SlotIdentifier slot = go.AddComponent<SlotIdentifier>();
            slot.slotPrefabReferences = new SlotPrefabReferences
            {
                textType1 = Add<Text>("Text1", go),
                textType2_1 = Add<Text>("Text2_1", go),
                textType2_2 = Add<Text>("Text2_2", go),
                cardImageReference = Add<Image>("Card", go),
            };
            slot.slotInstanceReferences = new SlotInstanceReferences { slotType = SlotType.OneType, abilityCard = _card, linksParentReference = _links };
            SlotEditInitializer initializer = go.AddComponent<SlotEditInitializer>();
            Set(initializer, "slotIdentifier", slot);
            Set(initializer, "enable", _enable);
            return slot;
        }

        /// <summary>
        /// Every serialized value of the scene's scripts and of what they reach (assets, [Serializable] data), with
        /// each object's name and active state and the text, font and sprite of its Text and Image: key to (label, value).
        /// </summary>
        static Dictionary<string, KeyValuePair<string, string>> Snapshot()
        {
            Dictionary<string, KeyValuePair<string, string>> values = new Dictionary<string, KeyValuePair<string, string>>();
            HashSet<object> seen = new HashSet<object>();
            foreach (GameObject go in Engine.AllObjects)
            {
                string key = "#" + go.GetInstanceID();
                string label = Commands.PathOf(go);
                values[key + " name"] = new KeyValuePair<string, string>(label + " name", go.name);
                values[key + " active"] = new KeyValuePair<string, string>(label + " active", go.activeSelf.ToString());
                foreach (Component component in go.GetComponents<Component>())
                {
                    string type = component.GetType().Name;
                    if (component is Text text)
                    {
                        values[key + " text"] = new KeyValuePair<string, string>(label + " Text.text", "\"" + text.text + "\"");
                        values[key + " font"] = new KeyValuePair<string, string>(label + " Text.font", Describe(text.font));
                    }
                    else if (component is Image image)
                    {
                        values[key + " sprite"] = new KeyValuePair<string, string>(label + " Image.sprite", Describe(image.sprite));
                    }
                    else if (component is MonoBehaviour && component.GetType().Assembly != typeof(MonoBehaviour).Assembly)
                    {
                        Fields(component, key + " " + type, label + " " + type, values, seen, 0);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Adds a value: plain values as they are, a ScriptableObject by its fields (once), a [Serializable] object by its
        /// fields (by value, as Unity serializes it), lists by their elements, other engine objects by type and name.
        /// </summary>
        static void Walk(object _value, string _key, string _label, Dictionary<string, KeyValuePair<string, string>> _values, HashSet<object> _seen, int _depth)
        {
            bool nested = _value != null && !(_value is string) && !_value.GetType().IsValueType;
            if (!nested || _value is UnityEngine.Object && !(_value is ScriptableObject) || _depth > 12)
            {
                _values[_key] = new KeyValuePair<string, string>(_label, Describe(_value));
                return;
            }
            if (_value is ScriptableObject && ((UnityEngine.Object)_value == null || !_seen.Add(_value)))
            {
                return;
            }
            if (_value is IList list)
            {
                _values[_key + ".Count"] = new KeyValuePair<string, string>(_label + ".Count", list.Count.ToString());
                for (int i = 0; i < list.Count; i++)
                {
                    Walk(list[i], _key + "[" + i + "]", _label + "[" + i + "]", _values, _seen, _depth + 1);
                }
                return;
            }
            Fields(_value, _key, _label, _values, _seen, _depth);
        }

        /// <summary>
        /// Walks the serialized fields (public or [SerializeField], not [NonSerialized]) of an object.
        /// </summary>
        static void Fields(object _target, string _key, string _label, Dictionary<string, KeyValuePair<string, string>> _values, HashSet<object> _seen, int _depth)
        {
            for (Type type = _target.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        Walk(field.GetValue(_target), _key + "." + field.Name, _label + "." + field.Name, _values, _seen, _depth + 1);
                    }
                }
            }
        }

        /// <summary>
        /// A plain value as it is, an engine object as its type and name, null as null.
        /// </summary>
        static string Describe(object _value)
        {
            if (_value is UnityEngine.Object unityObject)
            {
                return unityObject == null ? "null" : unityObject.GetType().Name + " \"" + unityObject.name + "\"";
            }
            return _value == null ? "null" : _value is string ? "\"" + _value + "\"" : _value.ToString();
        }
    }
}
