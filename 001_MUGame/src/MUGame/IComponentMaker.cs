namespace MUGame
{
    /// <summary>
    /// Something that makes UI wrappers for the objects under it, by type or, for Lua, by type
    /// name.
    /// </summary>
    public interface IComponentMaker
    {
        T Make<T>(string id) where T : GameUIComponent, new();
        GameUIComponent LMake(string type, string path);
    }
}
