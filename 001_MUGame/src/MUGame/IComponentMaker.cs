namespace MUGame
{
    /// <summary>
    /// Something that makes UI wrappers for the objects under it, by type or, for Lua, by type
    /// name.
    /// </summary>
    public interface IComponentMaker
    {
    }
}
