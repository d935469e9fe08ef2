// Stand-in for the GameSparks Unity SDK's data containers (namespace GameSparks.Core): GSData, GSRequestData,
// GSObject and GSRequest, ordered name/value maps that print as JSON the way the SDK did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameSparks.Core
{
    /// <summary>
    /// Read access to a map of names to values (strings, booleans, numbers, nested data), in insertion order.
    /// </summary>
    public class GSData
    {
        /// <summary>
        /// The values by name; a name set again keeps its first place.
        /// </summary>
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The data as compact JSON, e.g. {"Slot_0":{"Count":"3"}}; strings escape only quotes, backslashes and
        /// control characters.
        /// </summary>
        public string JSON
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                Write(builder, this);
                return builder.ToString();
            }
        }

        /// <summary>
        /// The boolean under a name, or null when there is none.
        /// </summary>
        public bool? GetBoolean(string _name)
        {
            object value;
            return values.TryGetValue(_name, out value) && value is bool ? (bool)value : (bool?)null;
        }

        /// <summary>
        /// The string under a name, or null.
        /// </summary>
        internal string GetString(string _name)
        {
            object value;
            return values.TryGetValue(_name, out value) ? value as string : null;
        }

        /// <summary>
        /// The nested data under a name, or null.
        /// </summary>
        internal GSData GetGSData(string _name)
        {
            object value;
            return values.TryGetValue(_name, out value) ? value as GSData : null;
        }

        /// <summary>
        /// Sets a value and returns this data.
        /// </summary>
        internal GSData Set(string _name, object _value)
        {
            values[_name] = _value;
            return this;
        }

        private static void Write(StringBuilder _builder, object _value)
        {
            if (_value == null)
            {
                _builder.Append("null");
            }
            else if (_value is GSData)
            {
                _builder.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> pair in ((GSData)_value).values)
                {
                    if (!first)
                    {
                        _builder.Append(',');
                    }
                    first = false;
                    Write(_builder, pair.Key);
                    _builder.Append(':');
                    Write(_builder, pair.Value);
                }
                _builder.Append('}');
            }
            else if (_value is string)
            {
                _builder.Append('"');
                foreach (char c in (string)_value)
                {
                    switch (c)
                    {
                        case '"': _builder.Append("\\\""); break;
                        case '\\': _builder.Append("\\\\"); break;
                        case '\n': _builder.Append("\\n"); break;
                        case '\r': _builder.Append("\\r"); break;
                        case '\t': _builder.Append("\\t"); break;
                        default:
                            if (c < ' ')
                            {
                                _builder.Append("\\u").Append(((int)c).ToString("x4"));
                            }
                            else
                            {
                                _builder.Append(c);
                            }
                            break;
                    }
                }
                _builder.Append('"');
            }
            else if (_value is bool)
            {
                _builder.Append((bool)_value ? "true" : "false");
            }
            else
            {
                _builder.Append(Convert.ToString(_value, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>
    /// Data that can be written to.
    /// </summary>
    public class GSRequestData : GSData
    {
    }

    /// <summary>
    /// A JSON object of the SDK, typed by its "@class" entry.
    /// </summary>
    public class GSObject : GSRequestData
    {
        /// <summary>
        /// An object of a class, e.g. "LogEventRequest".
        /// </summary>
        internal GSObject(string _type)
        {
            Set("@class", _type);
        }

        /// <summary>
        /// The object's class.
        /// </summary>
        internal string Type
        {
            get { return GetString("@class"); }
        }
    }

    /// <summary>
    /// The data of one request to the server.
    /// </summary>
    public class GSRequest : GSObject
    {
        /// <summary>
        /// A request of a class, e.g. "AuthenticationRequest".
        /// </summary>
        internal GSRequest(string _type) : base(_type)
        {
        }

        /// <summary>
        /// Sets a string parameter and returns this request.
        /// </summary>
        public GSRequest AddString(string _paramName, string _value)
        {
            Set(_paramName, _value);
            return this;
        }
    }
}
