namespace MUGame
{
    public static class GameClientNew
    {
        public const string DEFAULT_TEXTURE_EXT = ".png";

        /// <summary>The asset file of a resource name: the name itself, with ".png" when it has no extension.</summary>
        public static string GetResPath(string name)
        {
            if (string.IsNullOrEmpty(name) || System.IO.Path.HasExtension(name))
            {
                return name;
            }
            return name + DEFAULT_TEXTURE_EXT;
        }
    }
}
