// Stand-in for what a Unity scene file holds beyond the host's scene table: after a scene's build, every serialized field
// of a game component that is still null gets a value. A game component type: the first such component in the scene,
// else a new child object named after the field with that component; an engine or uGUI component type, a Transform or a
// GameObject: a new child object named after the field; art and other engine assets: a blank placeholder; a
// ScriptableObject type: its shipped asset, else a new instance; a string: ""; a [Serializable] class: a new instance,
// filled in turn; a null array or List<T>: an empty one, and the null elements of a given one are filled one by one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Fills a loaded scene's unassigned serialized references.
    /// </summary>
    internal static class SceneFiller
    {
        /// <summary>
        /// Fills the components of the scene in creation order (and those it adds on the way).
        /// </summary>
        internal static void Fill(SceneData _scene)
        {
            List<Component> components = new List<Component>();
            foreach (GameObject root in _scene.roots.ToArray())
            {
                Collect(root, components);
            }
            components.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.destroyed)
                {
                    FillFields(c, c.owner, components, 0);
                }
            }
        }

        /// <summary>
        /// Every component under the object, depth-first.
        /// </summary>
        internal static void Collect(GameObject _go, List<Component> _into)
        {
            _into.AddRange(_go.components);
            foreach (Transform child in _go.transform.children)
            {
                Collect(child.owner, _into);
            }
        }

        private static void FillFields(object _target, GameObject _owner, List<Component> _components, int _depth)
        {
            foreach (FieldInfo f in SerialRules.GameFields(_target.GetType()))
            {
                object value = f.GetValue(_target);
                string label = Label(f);
                if (value == null)
                {
                    // Unity leaves an unassigned reference to a component, game object,
                    // ScriptableObject or other asset null at scene load, but this stub gives such
                    // a field a value from NewValue.
                    object filled = NewValue(f.FieldType, label, _owner, _components, _depth);
                    if (filled != null)
                    {
                        f.SetValue(_target, filled);
                    }
                }
                else if (!(value is Object))
                {
                    object inner = FillInside(value, label, _owner, _components, _depth);
                    if (f.FieldType.IsValueType)
                    {
                        f.SetValue(_target, inner);
                    }
                }
            }
        }

        private static object FillInside(object _value, string _label, GameObject _owner, List<Component> _components, int _depth)
        {
            if (_depth >= SerialRules.MaxDepth)
            {
                return _value;
            }
            Type t = _value.GetType();
            if (_value is Array array)
            {
                Type element = t.GetElementType();
                for (int i = 0; i < array.Length; i++)
                {
                    object item = array.GetValue(i);
                    if (item == null)
                    {
                        array.SetValue(NewValue(element, _label + "[" + i + "]", _owner, _components, _depth + 1), i);
                    }
                    else if (!(item is Object))
                    {
                        array.SetValue(FillInside(item, _label + "[" + i + "]", _owner, _components, _depth + 1), i);
                    }
                }
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)_value;
                Type element = t.GetGenericArguments()[0];
                for (int i = 0; i < list.Count; i++)
                {
                    object item = list[i];
                    if (item == null)
                    {
                        list[i] = NewValue(element, _label + "[" + i + "]", _owner, _components, _depth + 1);
                    }
                    else if (!(item is Object))
                    {
                        list[i] = FillInside(item, _label + "[" + i + "]", _owner, _components, _depth + 1);
                    }
                }
            }
            else if (!t.IsPrimitive && !t.IsEnum && !(_value is string) && SerialRules.IsGameType(t) && !SerialRules.IsStandIn(t))
            {
                FillFields(_value, _owner, _components, _depth + 1);
            }
            return _value;
        }

        private static object NewValue(Type _type, string _label, GameObject _owner, List<Component> _components, int _depth)
        {
            if (_type == typeof(string))
            {
                return "";
            }
            if (_type.IsArray)
            {
                return Array.CreateInstance(_type.GetElementType(), 0);
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(_type);
            }
            if (_type == typeof(GameObject))
            {
                return _owner == null ? null : NewChild(_owner, _label, _components);
            }
            if (typeof(Component).IsAssignableFrom(_type))
            {
                if (_owner == null)
                {
                    return null;
                }
                if (SerialRules.IsGameType(_type))
                {
                    // Unity never points an unassigned field at another object's component, but
                    // this stub takes the first live component of a game type, in creation order,
                    // anywhere in the scene.
                    foreach (Component c in _components)
                    {
                        if (_type.IsInstanceOfType(c) && !c.destroyed)
                        {
                            return c;
                        }
                    }
                }
                if (_type.IsAbstract)
                {
                    return null;
                }
                // Unity creates no objects for unassigned fields, but this stub adds a child named
                // after the field to hold the component.
                GameObject child = NewChild(_owner, _label, _components);
                if (typeof(Transform).IsAssignableFrom(_type))
                {
                    return child.transform;
                }
                int before = child.components.Count;
                Component added = child.AddComponent(_type);
                _components.AddRange(child.components.GetRange(before, child.components.Count - before));
                return added;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(_type))
            {
                ScriptableObject shipped = ShippedAssets.ForType(_type);
                if (shipped != null || _type.IsAbstract)
                {
                    return shipped;
                }
                // Unity would leave the field null; this stub makes a new instance named after the
                // field and fills its fields in turn.
                ScriptableObject created = ScriptableObject.CreateInstance(_type);
                created.name = _label;
                FillFields(created, null, _components, _depth + 1);
                return created;
            }
            if (typeof(Object).IsAssignableFrom(_type))
            {
                if (_type.IsAbstract)
                {
                    return null;
                }
                // Unity would leave the field null (shown as None); this stub gives a blank
                // instance named after the field.
                Object placeholder = (Object)Activator.CreateInstance(_type, true);
                placeholder.name = _label;
                return placeholder;
            }
            if (_type.IsClass && _depth < SerialRules.MaxDepth && SerialRules.IsSerializableType(_type))
            {
                object instance = SerialRules.CreateBlank(_type);
                if (SerialRules.IsGameType(_type) && !SerialRules.IsStandIn(_type))
                {
                    FillFields(instance, _owner, _components, _depth + 1);
                }
                return instance;
            }
            return null;
        }

        private static GameObject NewChild(GameObject _owner, string _name, List<Component> _components)
        {
            GameObject child = new GameObject(_name);
            child.transform.SetParent(_owner.transform, false);
            _components.Add(child.transform);
            return child;
        }

        private static string Label(FieldInfo _field)
        {
            string n = _field.Name;
            if (n.StartsWith("<", StringComparison.Ordinal))
            {
                int end = n.IndexOf('>');
                return end > 1 ? n.Substring(1, end - 1) : n;
            }
            return n;
        }
    }
}
