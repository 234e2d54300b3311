/*
 * Gives this program's executable name as a compile-time constant.
 */
namespace AldeTro
{
    public static class Constants
    {
        public const string executableName = "Idle Browser";
    }
}
