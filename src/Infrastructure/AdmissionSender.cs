using System.Net.Http;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure;

internal sealed class AdmissionSender : ZenbetixPayloadSender
{
    public AdmissionSender(HttpClient httpClient) : base(httpClient)
    {
    }

    protected override string DirectUrl => ZenbetixDefaults.DirectAdmissionUrl;
    protected override string ProxyUrl => ZenbetixDefaults.ProxyAdmissionUrl;
}
