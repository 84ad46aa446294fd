// Stands in for Unity's CanvasGroup (not the real engine): the panels' shown (alpha) and
// clickable (blocksRaycasts) state, stored only.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
