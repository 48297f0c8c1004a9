/*
 * Fixed integer ids for three countries, usable as compile-time constants.
 */
namespace PelneTix.RalviLio.Core
{
    public static class Constants
    {
        public const int UK_ID = 265;
        public const int US_ID = 266;
        public const int CANADA_ID = 77;
    }
}
