using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// What the engine's loaders read of an entity.
    /// </summary>
    public interface IEntity
    {
        GameObject GameObject { get; }
        string Name { get; set; }
        LoadPriority Priority { get; set; }
    }
}
