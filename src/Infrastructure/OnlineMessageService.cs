/*
 * Fetches a single text message over HTTP. It returns null for a non-success status or a blank
 * body, and the trimmed text otherwise.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

internal sealed class OnlineMessageService
{
    /// <summary>
    /// Read from settings on each access, with a fallback default.
    /// </summary>
    private static string MessageUrl => ZenbetixDefaults.Setting("MessageUrl", "https://downloads.example/client/messageV2.txt");
    /// <summary>
    /// A shared client with a ten-second limit. Timeouts and network errors are not caught here.
    /// </summary>
    private static readonly HttpClient HttpClient = new() { Timeout = TimeSpan.FromSeconds(10) };

    public async Task<string?> GetMessageAsync(CancellationToken cancellationToken = default)
    {
        using var response = await HttpClient.GetAsync(MessageUrl, cancellationToken);
        if (!response.IsSuccessStatusCode) return null;
        // The cancellation token is not passed to the body read.
        var message = await response.Content.ReadAsStringAsync();
        return string.IsNullOrWhiteSpace(message) ? null : message.Trim();
    }
}
