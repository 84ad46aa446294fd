// Stands in for Unity's Resources and TextAsset (not the real engine): Load<TextAsset>(name) reads
// Resources/<name>.json beside the built program (the game's src/Resources, copied there).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = path };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
