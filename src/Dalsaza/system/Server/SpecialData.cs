/*
 * A single constant identifier string, kept in a static class.
 */
namespace Dalsaza.system.Server
{
    public static class SpecialData
    {
        public const string GameID = "color-sort";
    }
}
