using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The start: plays the Unity player's part. It registers the scene table, boots build index 0
    /// and reads typed commands, one a line, that stand in for the mouse and keyboard.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Boots the game (with `debug HELPER...`, with those debug helpers; with `edit TOOL`, runs that edit-mode
        /// tool instead) and runs the command loop until `quit`, the end of input or Application.Quit.
        /// </summary>
        public static int Main(string[] _args)
        {
            if (_args.Length == 2 && _args[0] == "edit")
            {
                if (!Scenes.EditRun(_args[1]))
                {
                    return 1;
                }
            }
            else
            {
                Scenes.debugHelpers = _args.Length > 1 && _args[0] == "debug" ? _args[1..] : new string[0];
                Scenes.RegisterAll();
                Engine.Boot(0);
                Engine.Frame();
            }
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    Run(line);
                }
                catch (Exception _exception)
                {
                    Console.WriteLine("error: " + _exception);
                }
                Console.Out.Flush();
            }
            return 0;
        }

        /// <summary>
        /// Runs one command line, then one frame so that its effects are applied.
        /// </summary>
        public static void Run(string _line)
        {
            int space = _line.IndexOf(' ');
            string verb = space < 0 ? _line : _line.Substring(0, space);
            string rest = space < 0 ? string.Empty : _line.Substring(space + 1);
            switch (verb)
            {
                case "click":
                    Commands.Click(rest.Trim().Trim('"'));
                    break;
                case "type":
                    {
                        string path = TakePath(ref rest);
                        Commands.Type(path, rest);
                        break;
                    }
                case "key":
                    Commands.Key(rest.Trim());
                    break;
                case "drag":
                    {
                        string from = TakePath(ref rest);
                        string to = TakePath(ref rest);
                        Commands.Drag(from, to);
                        break;
                    }
                case "wait":
                    Engine.Wait(float.Parse(rest.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                    return;
                case "show":
                    Commands.Show();
                    return;
                default:
                    Console.WriteLine("unknown command: " + verb);
                    return;
            }
            Engine.Frame();
        }

        /// <summary>
        /// Takes the first path off the rest of a line: up to the next space, or a "quoted path" that
        /// may hold spaces. The rest keeps what follows the single separating space.
        /// </summary>
        static string TakePath(ref string _rest)
        {
            string path;
            if (_rest.StartsWith("\""))
            {
                int close = _rest.IndexOf('"', 1);
                close = close < 0 ? _rest.Length : close;
                path = _rest.Substring(1, Math.Max(0, close - 1));
                _rest = close + 1 < _rest.Length ? _rest.Substring(close + 1) : string.Empty;
            }
            else
            {
                int space = _rest.IndexOf(' ');
                path = space < 0 ? _rest : _rest.Substring(0, space);
                _rest = space < 0 ? string.Empty : _rest.Substring(space);
            }
            _rest = _rest.StartsWith(" ") ? _rest.Substring(1) : _rest;
            return path;
        }
    }

    /// <summary>
    /// The typed commands: mouse clicks and drags through the EventSystems handlers, typing into
    /// input fields, key presses and the listing of the active objects.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Clicks an object: its Button, its Toggle, or its pointer handlers. With no path it clicks
        /// the empty screen (the mouse button alone, for "click to continue" waits).
        /// </summary>
        public static void Click(string _path)
        {
            GameObject target = null;
            if (_path.Length > 0)
            {
                target = Engine.Find(_path);
                if (target == null || !target.activeInHierarchy)
                {
                    Console.WriteLine("no such object");
                    return;
                }
            }
            Vector3 position = target != null ? target.transform.position : Vector3.zero;
            Input.SetMousePosition(position);
            Input.SetMouseButtonDown(0);
            PointerEventData data = NewPointer(target, position);
            GameObject pressed = target == null ? null : Handler<IPointerDownHandler>(target);
            if (pressed != null)
            {
                foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(pressed))
                {
                    handler.OnPointerDown(data);
                }
            }
            Engine.Frame();
            Input.SetMouseButtonUp(0);
            if (target == null)
            {
                return;
            }
            if (pressed != null)
            {
                foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(pressed))
                {
                    handler.OnPointerUp(data);
                }
            }
            for (Transform node = target.transform; node != null; node = node.parent)
            {
                GameObject go = node.gameObject;
                Button button = go.GetComponent<Button>();
                Toggle toggle = go.GetComponent<Toggle>();
                if (button != null)
                {
                    if (!Interactable(button))
                    {
                        Console.WriteLine("not clickable");
                        return;
                    }
                    button.onClick.Invoke();
                    return;
                }
                if (toggle != null)
                {
                    if (!Interactable(toggle))
                    {
                        Console.WriteLine("not clickable");
                        return;
                    }
                    toggle.isOn = !toggle.isOn;
                    return;
                }
                List<IPointerClickHandler> clicks = Handlers<IPointerClickHandler>(go);
                if (clicks.Count > 0)
                {
                    foreach (IPointerClickHandler handler in clicks)
                    {
                        handler.OnPointerClick(data);
                    }
                    return;
                }
            }
            if (pressed == null)
            {
                Console.WriteLine("not clickable");
            }
        }

        /// <summary>
        /// Sets an input field's text (the rest of the line, may be empty).
        /// </summary>
        public static void Type(string _path, string _text)
        {
            GameObject target = Engine.Find(_path);
            if (target == null || !target.activeInHierarchy)
            {
                Console.WriteLine("no such object");
                return;
            }
            InputField field = target.GetComponent<InputField>();
            if (field == null)
            {
                Console.WriteLine("not an input field");
                return;
            }
            field.text = _text;
        }

        /// <summary>
        /// Holds a key down for one frame, then releases it.
        /// </summary>
        public static void Key(string _name)
        {
            KeyCode key;
            if (!Enum.TryParse(_name, true, out key))
            {
                Console.WriteLine("no such key");
                return;
            }
            Input.PressKey(key);
            Engine.Frame();
            Input.ReleaseKey(key);
        }

        /// <summary>
        /// Presses on A, drags to B and drops there, as the EventSystems input module does: down,
        /// begin drag, drag, enter B, up, drop on B, end drag, exit B. The mouse button and position
        /// are fed to Input as well.
        /// </summary>
        public static void Drag(string _from, string _to)
        {
            GameObject from = Engine.Find(_from);
            GameObject to = Engine.Find(_to);
            if (from == null || to == null || !from.activeInHierarchy || !to.activeInHierarchy)
            {
                Console.WriteLine("no such object");
                return;
            }
            PointerEventData data = NewPointer(from, from.transform.position);
            Input.SetMousePosition(from.transform.position);
            Input.SetMouseButtonDown(0);
            GameObject pressed = Handler<IPointerDownHandler>(from);
            if (pressed != null)
            {
                foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(pressed))
                {
                    handler.OnPointerDown(data);
                }
            }
            GameObject dragged = Handler<IDragHandler>(from);
            data.pointerDrag = dragged != null ? dragged : from;
            foreach (IBeginDragHandler handler in Handlers<IBeginDragHandler>(data.pointerDrag))
            {
                handler.OnBeginDrag(data);
            }
            Engine.Frame();
            Input.SetMousePosition(to.transform.position);
            data.position = to.transform.position;
            foreach (IDragHandler handler in Handlers<IDragHandler>(data.pointerDrag))
            {
                handler.OnDrag(data);
            }
            GameObject entered = Handler<IPointerEnterHandler>(to);
            if (entered != null)
            {
                foreach (IPointerEnterHandler handler in Handlers<IPointerEnterHandler>(entered))
                {
                    handler.OnPointerEnter(data);
                }
            }
            Engine.Frame();
            Input.SetMouseButtonUp(0);
            if (pressed != null)
            {
                foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(pressed))
                {
                    handler.OnPointerUp(data);
                }
            }
            GameObject dropped = Handler<IDropHandler>(to);
            if (dropped != null)
            {
                foreach (IDropHandler handler in Handlers<IDropHandler>(dropped))
                {
                    handler.OnDrop(data);
                }
            }
            foreach (IEndDragHandler handler in Handlers<IEndDragHandler>(data.pointerDrag))
            {
                handler.OnEndDrag(data);
            }
            if (entered != null)
            {
                foreach (IPointerExitHandler handler in Handlers<IPointerExitHandler>(entered))
                {
                    handler.OnPointerExit(data);
                }
            }
        }

        /// <summary>
        /// Prints every active object's path, one a line, with its text, input, button, toggle,
        /// canvas group and audio state, then the GUI labels drawn in the last frame.
        /// </summary>
        public static void Show()
        {
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                string line = PathOf(go);
                InputField field = go.GetComponent<InputField>();
                Text text = go.GetComponent<Text>();
                Button button = go.GetComponent<Button>();
                Toggle toggle = go.GetComponent<Toggle>();
                CanvasGroup group = go.GetComponent<CanvasGroup>();
                if (field != null)
                {
                    line += " input=\"" + field.text + "\"";
                    line += field.contentType == InputField.ContentType.Password ? " [masked]" : string.Empty;
                    line += UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == go ? " [focused]" : string.Empty;
                }
                else if (text != null)
                {
                    line += " text=\"" + (text.text ?? string.Empty).Replace("\n", "\\n") + "\"";
                }
                if (button != null)
                {
                    line += Interactable(button) ? " [button]" : " [button, not interactable]";
                }
                if (toggle != null)
                {
                    line += toggle.isOn ? " [toggle on]" : " [toggle off]";
                }
                if (group != null)
                {
                    line += " alpha=" + group.alpha.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                AudioSource audio = go.GetComponent<AudioSource>();
                if (audio != null && audio.clip != null)
                {
                    line += " [audio " + audio.clip.name + (audio.isPlaying ? ", playing]" : "]");
                }
                Console.WriteLine(line);
            }
            foreach (string label in GUI.Drawn)
            {
                Console.WriteLine("GUI label \"" + label + "\"");
            }
        }

        /// <summary>
        /// The object's path of names from its root.
        /// </summary>
        public static string PathOf(GameObject _go)
        {
            string path = _go.name;
            for (Transform node = _go.transform.parent; node != null; node = node.parent)
            {
                path = node.gameObject.name + "/" + path;
            }
            return path;
        }

        /// <summary>
        /// A selectable takes clicks when it is enabled and interactable and no canvas group above
        /// it turns interaction or raycasts off.
        /// </summary>
        static bool Interactable(Selectable _selectable)
        {
            if (!_selectable.enabled || !_selectable.interactable)
            {
                return false;
            }
            for (Transform node = _selectable.transform; node != null; node = node.parent)
            {
                CanvasGroup group = node.GetComponent<CanvasGroup>();
                if (group == null || !group.enabled)
                {
                    continue;
                }
                if (!group.interactable || !group.blocksRaycasts)
                {
                    return false;
                }
                if (group.ignoreParentGroups)
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// The first object from this one up its parents that has a T handler, as
        /// ExecuteEvents.GetEventHandler finds it; null if none.
        /// </summary>
        static GameObject Handler<T>(GameObject _go) where T : class
        {
            for (Transform node = _go.transform; node != null; node = node.parent)
            {
                if (Handlers<T>(node.gameObject).Count > 0)
                {
                    return node.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// The components of this object that implement T.
        /// </summary>
        static List<T> Handlers<T>(GameObject _go) where T : class
        {
            List<T> found = new List<T>();
            foreach (Component component in _go.GetComponents<Component>())
            {
                if (component is T && (!(component is Behaviour) || ((Behaviour)component).enabled))
                {
                    found.Add(component as T);
                }
            }
            return found;
        }

        static PointerEventData NewPointer(GameObject _target, Vector3 _position)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = _position;
            return data;
        }
    }
}
