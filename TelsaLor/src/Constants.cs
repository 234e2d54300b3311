/*
 * Gives this program's executable name as a compile-time constant.
 */
namespace TelsaLor
{
    public static class Constants
    {
        public const string executableName = "Idle Player";
    }
}
