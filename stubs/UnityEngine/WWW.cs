// Stands in for Unity's WWW (not the real engine), for the file:/// addresses the game reads its
// saves from: the file is read at once, so isDone is true; text is "" when the file is missing.
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            string file = url.StartsWith("file://") ? "/" + url.Substring("file://".Length).TrimStart('/') : url;
            text = File.Exists(file) ? File.ReadAllText(file) : "";
        }

        public bool isDone
        {
            get { return true; }
        }

        public string text { get; private set; }
    }
}
