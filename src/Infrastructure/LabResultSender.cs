using System.Net.Http;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

internal sealed class LabResultSender : ZenbetixPayloadSender
{
    public LabResultSender(HttpClient httpClient) : base(httpClient)
    {
    }

    protected override string DirectUrl => ZenbetixDefaults.DirectLabResultUrl;
    protected override string ProxyUrl => ZenbetixDefaults.ProxyLabResultUrl;
}
