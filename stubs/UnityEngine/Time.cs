// Stands in for Unity's Time (not the real engine): the host's frame step (SceneHost.Step).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
