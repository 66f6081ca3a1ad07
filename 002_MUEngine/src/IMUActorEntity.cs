namespace MUEngine
{
    /// <summary>
    /// What the engine's other parts call on an actor.
    /// </summary>
    public interface IMUActorEntity
    {
        IMUEntityAct PlayAct(string name, int mask, float speed);
    }
}
