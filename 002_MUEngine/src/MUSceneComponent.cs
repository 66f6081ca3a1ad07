/*
 * Base for scene components, with empty enter and leave hooks for subclasses.
 */
namespace MUEngine
{
    public class MUSceneComponent : MUEngine.Implement.MUBaseComponent
    {
        private object _fireScene;

        internal virtual void OnEnter()
        {
        }

        internal virtual void OnLeave()
        {
        }
    }
}
