/*
 * Names three server tiers with fixed values; Dev, as zero, is the default.
 */
namespace BelsaNex.ClientFramework.Net.Common
{
    public enum ServerType
    {
        Dev = 0,
        Staging = 1,
        Live = 2
    }
}
