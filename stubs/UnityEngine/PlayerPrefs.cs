// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept in PlayerPrefs.json in the current
// directory, and JsonUtility over public fields, both through Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only public instance fields are read and written here; Unity's JsonUtility also handles
    /// private fields marked SerializeField and skips fields marked NonSerialized.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.json";

        private static Dictionary<string, string> Read()
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public static string GetString(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(file, JsonConvert.SerializeObject(prefs));
        }

        public static void DeleteAll()
        {
            File.Delete(file);
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var json = new JObject();
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                json[field.Name] = JToken.FromObject(field.GetValue(obj));

            return json.ToString(Formatting.None);
        }

        /// <summary>
        /// Fields missing from the JSON keep their values.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (JProperty property in JObject.Parse(json).Properties())
            {
                FieldInfo field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                field?.SetValue(objectToOverwrite, property.Value.ToObject(field.FieldType));
            }
        }
    }
}
