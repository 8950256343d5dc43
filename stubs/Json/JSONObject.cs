// Stand-in for JSONObject (the global JSON tree class of a Unity JSON plug-in): written from the callers in src/, parsing with Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>A JSON value: null, string, number, bool, object (ordered keys) or array.</summary>
public class JSONObject
{
    public enum Type
    {
        NULL,
        STRING,
        NUMBER,
        OBJECT,
        ARRAY,
        BOOL    }

    public delegate void AddJSONContents(JSONObject self);

    public delegate void FieldNotFound(string name);

    public delegate void GetFieldResponse(JSONObject obj);

    private Type type = Type.NULL;
    private readonly List<JSONObject> list = new List<JSONObject>();
    private readonly List<string> keys = new List<string>();
    private JValue value;

    public JSONObject()
    {
    }

    public JSONObject(int number)
    {
        type = Type.NUMBER;
        value = new JValue(number);
    }

    /// <summary>Parses JSON text; empty or unreadable text gives a NULL object.</summary>
    public JSONObject(string str) : this(str, -2, false, false)
    {
    }

    public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
    {
        if (string.IsNullOrWhiteSpace(str))
        {
            return;
        }
        JToken token;
        try
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(str)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
            {
                token = JToken.ReadFrom(reader);
            }
        }
        catch (JsonException)
        {
            return;
        }
        From(token);
    }

    private JSONObject(JToken token)
    {
        From(token);
    }

    private void From(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                type = Type.OBJECT;
                foreach (var p in ((JObject)token).Properties())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JTokenType.Array:
                type = Type.ARRAY;
                foreach (var item in (JArray)token)
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                type = Type.NUMBER;
                value = (JValue)token;
                break;
            case JTokenType.Boolean:
                type = Type.BOOL;
                value = (JValue)token;
                break;
            case JTokenType.Null:
            case JTokenType.Undefined:
                type = Type.NULL;
                break;
            default:
                type = Type.STRING;
                value = new JValue(token.ToString());
                break;
        }
    }

    public static JSONObject Create(Type t)
    {
        return new JSONObject { type = t };
    }

    public bool IsArray
    {
        get { return type == Type.ARRAY; }
    }

    public int Count
    {
        get { return list.Count; }
    }

    /// <summary>Appends to an array (a NULL object becomes an array).</summary>
    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
        {
            type = Type.ARRAY;
        }
        list.Add(obj ?? new JSONObject());
    }

    /// <summary>Adds a field to an object (a NULL object becomes an object).</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL)
        {
            type = Type.OBJECT;
        }
        if (type == Type.OBJECT)
        {
            keys.Add(name);
        }
        list.Add(obj ?? new JSONObject());
    }

    public void SetField(string name, JSONObject obj)
    {
        int i = keys.IndexOf(name);
        if (i < 0)
        {
            AddField(name, obj);
        }
        else
        {
            list[i] = obj ?? new JSONObject();
        }
    }

    public bool HasField(string name)
    {
        return type == Type.OBJECT && keys.Contains(name);
    }

    public void RemoveField(string name)
    {
        int i = keys.IndexOf(name);
        if (i >= 0)
        {
            keys.RemoveAt(i);
            list.RemoveAt(i);
        }
    }

    public JSONObject this[int index]
    {
        get { return index >= 0 && index < list.Count ? list[index] : null; }
        set { list[index] = value; }
    }

    public JSONObject this[string name]
    {
        get
        {
            int i = keys.IndexOf(name);
            return i >= 0 ? list[i] : null;
        }
        set { SetField(name, value); }
    }

    /// <summary>The JSON text.</summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    private void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(JsonConvert.ToString(keys[i])).Append(':');
                    list[i].Write(sb);
                }
                sb.Append('}');
                break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    list[i].Write(sb);
                }
                sb.Append(']');
                break;
            case Type.STRING:
                sb.Append(JsonConvert.ToString((string)value.Value));
                break;
            case Type.NUMBER:
                sb.Append(System.Convert.ToString(value.Value, CultureInfo.InvariantCulture));
                break;
            case Type.BOOL:
                sb.Append((bool)value.Value ? "true" : "false");
                break;
            default:
                sb.Append("null");
                break;
        }
    }
}
