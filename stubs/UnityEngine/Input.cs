// Stands in for Unity's Input (not the real engine): the host's click (SceneHost.Click) holds for
// one frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }
    }
}
