// Stand-in for Torritix.Asimov.FrameworkCore.Serialization, the maker's serialization library: System.Text.Json.
namespace Torritix.Asimov.FrameworkCore.Serialization
{
    /// <summary>
    /// JSON serialization.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Reads a T from JSON.
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json);
        }
    }
}
