/*
 * Gives this program's executable name as a compile-time constant.
 */
namespace TelleVex
{
    public static class Constants
    {
        public const string executableName = "Idle Apps";
    }
}
