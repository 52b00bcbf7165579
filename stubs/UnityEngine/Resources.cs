// Stand-in for Unity's Resources: the assets the host added under their paths.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            foreach (KeyValuePair<string, Object> asset in Engine.assets)
            {
                if (asset.Key == path)
                {
                    return asset.Value;
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Unity also loads a lone asset named by path; here path is always a folder.
            string folder = path.EndsWith("/") ? path : path + "/";
            List<T> list = new List<T>();
            foreach (KeyValuePair<string, Object> asset in Engine.assets)
            {
                if (asset.Key.StartsWith(folder) && asset.Value is T found)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }
    }
}
