/*
 * Holds the engine's shared JsonSerializerOptions, created by InitJson or lazily on first use.
 */
using System.Text.Json;

namespace MUEngine.Implement
{
    /// <summary>
    /// The engine's JSON settings, set up once at engine start.
    /// </summary>
    public static class JsonUtil
    {
        private static JsonSerializerOptions s_options;

        /// <summary>
        /// Created on first read if InitJson was never called.
        /// </summary>
        internal static JsonSerializerOptions Options
        {
            get
            {
                if (s_options == null)
                {
                    InitJson();
                }
                return s_options;
            }
        }

        public static void InitJson()
        {
            // Allows fields, any key case, trailing commas and comments, so hand-edited act
            // definitions still parse.
            s_options = new JsonSerializerOptions
            {
                IncludeFields = true,
                PropertyNameCaseInsensitive = true,
                AllowTrailingCommas = true,
                ReadCommentHandling = JsonCommentHandling.Skip,
            };
        }
    }
}
