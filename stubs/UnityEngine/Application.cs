// Stands in for Unity's Application (not the real engine): persistentDataPath is a folder that the
// host sets; like Unity's, it exists once asked for.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cultivation");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = Path.GetFullPath(value); }
        }
    }
}
