/*
 * Holds the two tokens obtained for a session, which are fixed once created.
 */
namespace Zenbetix.Core;

internal sealed class ZenbetixApiSession
{
    public string ProxyToken { get; init; } = "";
    public string ZenbetixToken { get; init; } = "";
}
