namespace MUEngine
{
    /// <summary>
    /// An act playing on an entity, as handed out through IMUActorEntity.
    /// </summary>
    public interface IMUEntityAct
    {
    }
}
