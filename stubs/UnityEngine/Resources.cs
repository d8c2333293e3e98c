// Stand-in for Unity's Resources and prefabs. A prefab is a JSON file src/Resources/<key>.prefab:
// {"name", "active", "components": [{"type": ..., field: value}], "children": [...]}. A value for
// an object field is "./Child/Path" inside the same prefab, or another prefab's key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            GameObject asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                // Unity's Resources.Load reads any asset type from the project's Resources
                // folders, but this stub reads only <path>.prefab files beside the program, so for
                // a T other than GameObject or Object the cast at the end gives null.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
                if (!File.Exists(file))
                {
                    return null;
                }
                JsonElement node = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
                asset = new GameObject(node.GetProperty("name").GetString(), false) { prefab = node };
                loaded[path] = asset;
            }
            return asset as T;
        }
    }

    internal static class Prefab
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        internal static GameObject Build(JsonElement node, Transform parent)
        {
            var bindings = new List<(Component, JsonElement)>();
            GameObject root = Create(node, parent, bindings);
            foreach (var (component, fields) in bindings)
            {
                foreach (JsonProperty field in fields.EnumerateObject().Where(f => f.Name != "type"))
                {
                    Bind(component, field.Name, field.Value, root);
                }
            }
            return root;
        }

        private static GameObject Create(JsonElement node, Transform parent, List<(Component, JsonElement)> bindings)
        {
            GameObject obj = new GameObject(node.GetProperty("name").GetString()) { prefab = node };
            obj.transform.parent = parent;
            JsonElement value;
            if (node.TryGetProperty("active", out value) && !value.GetBoolean())
            {
                obj.SetActive(false);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement fields in value.EnumerateArray())
                {
                    Type type = FindType(fields.GetProperty("type").GetString());
                    Component component = type == typeof(RectTransform) ? obj.transform : obj.Attach((Component)Activator.CreateInstance(type));
                    bindings.Add((component, fields));
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    Create(child, obj.transform, bindings);
                }
            }
            return obj;
        }

        private static Type FindType(string name)
        {
            Type[] types = typeof(Prefab).Assembly.GetTypes();
            return types.FirstOrDefault(t => t.FullName == name) ?? types.Single(t => t.Name == name);
        }

        /// <summary>
        /// Sets a field or property of the component, private ones and those of base classes too.
        /// </summary>
        private static void Bind(Component component, string name, JsonElement value, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, flags);
                PropertyInfo property = type.GetProperty(name, flags);
                if (field != null || property != null)
                {
                    Type valueType = field != null ? field.FieldType : property.PropertyType;
                    object converted = typeof(Object).IsAssignableFrom(valueType)
                        ? Resolve(value.GetString(), valueType, root)
                        : value.Deserialize(valueType, options);
                    if (field != null)
                    {
                        field.SetValue(component, converted);
                    }
                    else
                    {
                        property.SetValue(component, converted);
                    }
                    return;
                }
            }
            // Unity's serializer skips data for a field the component lacks and never sets
            // properties, whereas this stub also binds properties and throws on a name it can't
            // find.
            throw new MissingMemberException(component.GetType().Name, name);
        }

        private static Object Resolve(string path, Type type, GameObject root)
        {
            if (!path.StartsWith("."))
            {
                return Resources.Load<GameObject>(path);
            }
            Transform found = root.transform;
            foreach (string part in path.Split('/').Skip(1))
            {
                found = found.children.First(c => c.name == part);
            }
            return type == typeof(GameObject) ? found.gameObject : found.gameObject.GetComponent(type);
        }
    }
}
