// Stand-in for Unity's Resources: reads the Resources folder copied beside the binaries; a .prefab file is a
// placeholder, one line a node, "path : Type Type" ("." is the root), listing the scripts it carries.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, name + ".*"))
            {
                Object asset = LoadFile(file, name);
                if (asset != null && type.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, while Unity's call unloads assets that are no longer
        /// referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        static Object LoadFile(string file, string name)
        {
            switch (Path.GetExtension(file))
            {
                case ".json":
                case ".txt":
                case ".xml":
                    return new TextAsset(File.ReadAllText(file)) { name = name };
                case ".prefab":
                    return LoadPrefab(file, name);
                // Only text files have their contents read. A .wav or .png gives a bare object
                // that carries just its name, where Unity loads the clip's or the image's data.
                case ".wav":
                    return new AudioClip { name = name };
                case ".png":
                    return new Texture { name = name };
            }
            return null;
        }

        static GameObject LoadPrefab(string file, string name)
        {
            GameObject root = new GameObject(name);
            root.IsAsset = true;
            root.Placeholder = true;
            EngineLoop.Roots.Remove(root);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(':');
                string path = parts[0].Trim();
                GameObject node = path == "." ? root : root.transform.Find(path).gameObject;
                string types = parts.Length > 1 ? parts[1] : string.Empty;
                foreach (string typeName in types.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    node.AddComponent(FindType(typeName));
                }
            }
            return root;
        }

        static Type FindType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("No component type " + typeName);
        }
    }
}
