/*
 * Single-method contract: implementers handle LookAt for a given Entity.
 */
namespace MUEngine
{
    public interface IGameMod
    {
        void LookAt(Entity entity);
    }
}
