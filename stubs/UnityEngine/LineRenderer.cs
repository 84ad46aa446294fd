// Stands in for Unity's LineRenderer (not the real engine): nothing is drawn.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
    }
}
