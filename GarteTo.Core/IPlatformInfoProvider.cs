/*
 * Exposes a client id, a platform name and a RunningPlatform value.
 */
namespace GarteTo.Core
{
    public interface IPlatformInfoProvider
    {
        string ClientId { get; }
        string PlatformName { get; }
        RunningPlatform Platform { get; }
    }
}
