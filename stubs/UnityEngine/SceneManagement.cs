// Stands in for Unity's UnityEngine.SceneManagement (not the real engine): the game only names the
// namespace; there is one scene, which the host builds.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
