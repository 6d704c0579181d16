using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

/// <summary>
/// Posts one JSON payload: a governmental center straight to the gateway with the service token as
/// bearer, the others through the proxy with the proxy token as bearer and the service token beside
/// it.
/// </summary>
internal abstract class ZenbetixPayloadSender
{
    private readonly HttpClient _httpClient;

    protected ZenbetixPayloadSender(HttpClient httpClient)
    {
        // The client is shared and not disposed by this class.
        _httpClient = httpClient;
    }

    protected abstract string DirectUrl { get; }
    protected abstract string ProxyUrl { get; }

    public async Task<ApiSendResult> SendAsync(string payload, ZenbetixApiSession session, bool isGovernmentalCenter, CancellationToken cancellationToken = default)
    {
        using var request = new HttpRequestMessage(HttpMethod.Post, isGovernmentalCenter ? DirectUrl : ProxyUrl)
        {
            Content = new StringContent(payload, Encoding.UTF8, "application/json")
        };
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", isGovernmentalCenter ? session.ZenbetixToken : session.ProxyToken);
        if (!isGovernmentalCenter) request.Headers.Add("ZenbetixToken", session.ZenbetixToken);
        using var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        return ZenbetixResponseParser.Parse(response, responseText);
    }
}
