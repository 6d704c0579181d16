/*
 * Gets an API session through one of two token flows, chosen by the settings. For a governmental
 * center it posts a password grant with Basic authorization straight to a token endpoint.
 * Otherwise it logs in to a proxy for a bearer token, then uses that token to fetch the service
 * token through the proxy. Both paths read the whole body, turn a failed status or a missing token
 * into an InvalidOperationException, and report progress messages, while token lookup searches the
 * JSON recursively for a named property.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenbetix.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Zenbetix.Infrastructure
{
    internal sealed class ZenbetixAuthService
    {
        /// <summary>
        /// Supplied by the caller and used for every request; this class never disposes it.
        /// </summary>
        private readonly HttpClient _httpClient;

        public ZenbetixAuthService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Cancellation passes through untouched, an InvalidOperationException is reported and
        /// rethrown as is, and any other exception is wrapped with a message prefix.
        /// </summary>
        public async Task<ZenbetixApiSession> GetTokenAsync(AppSettings settings, IProgress<string> statusProgress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Runs inside the try, so whatever validation throws goes through the same catch
                // clauses as network errors.
                settings.ValidateForApi();
                if (settings.IsGovernmentalCenter)
                    return await GetGovernmentalTokenAsync(settings, statusProgress, cancellationToken)
                        .ConfigureAwait(false);

                // Must come first, because the proxy token becomes the bearer credential for the
                // next request and is also kept in the returned session.
                string proxyToken = await GetProxyTokenAsync(cancellationToken)
                    .ConfigureAwait(false);

                using (HttpRequestMessage request = new HttpRequestMessage(
                    HttpMethod.Get,
                    ZenbetixDefaults.TokenProxyZenbetixTokenUrl))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", proxyToken);
                    using (HttpResponseMessage response = await _httpClient.SendAsync(request, cancellationToken)
                        .ConfigureAwait(false))
                    {
                        // The body is read before the status check so that error messages can
                        // include it.
                        string responseText = await response.Content.ReadAsStringAsync()
                            .ConfigureAwait(false);

                        if (!response.IsSuccessStatusCode)
                            throw CreateAuthException(
                                $"دریافت توکن سپاس ناموفق بود: {(int)response.StatusCode} {responseText}");

                        // Unlike the governmental path, this also accepts a token nested under a
                        // data property.
                        string token = ParseZenbetixToken(responseText);
                        if (string.IsNullOrWhiteSpace(token))
                            throw CreateAuthException("access_token در پاسخ احراز هویت پیدا نشد.");

                        Report(statusProgress, "توکن سپاس دریافت شد");
                        return new ZenbetixApiSession
                        {
                            ProxyToken = proxyToken,
                            ZenbetixToken = token
                        };
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // TaskCanceledException, which HttpClient also throws on timeouts, derives from
                // OperationCanceledException, so it is rethrown here rather than wrapped below.
                throw;
            }
            catch (InvalidOperationException ex)
            {
                Report(statusProgress, ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                string message = "خطا در ارتباط با سرویس احراز هویت: " + ex.Message;
                // Keeps the original exception, for example an HttpRequestException, as the inner
                // exception and reports the combined message.
                throw CreateAuthException(message, ex, statusProgress);
            }
        }

        private async Task<ZenbetixApiSession> GetGovernmentalTokenAsync(
            AppSettings settings,
            IProgress<string> statusProgress,
            CancellationToken cancellationToken)
        {
            var form = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", settings.Username),
                new KeyValuePair<string, string>("password", settings.Password)
            });

            using (var request = new HttpRequestMessage(
                HttpMethod.Post,
                ZenbetixDefaults.DirectZenbetixTokenUrl))
            {
                request.Headers.Authorization = CreateBasicAuthorization(settings.Authorization);
                // The form content is owned by the request and is disposed with it.
                request.Content = form;
                using (HttpResponseMessage response = await _httpClient.SendAsync(request, cancellationToken)
                    .ConfigureAwait(false))
                {
                    string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw CreateAuthException(
                            $"Direct Behdasht token request failed: {(int)response.StatusCode} {responseText}");

                    // Only a top-level access token is parsed here; there is no data fallback.
                    string token = TryParseAccessToken(responseText);
                    if (string.IsNullOrWhiteSpace(token))
                        throw CreateAuthException(
                            "access_token was not found in direct Behdasht token response.");

                    Report(statusProgress, "توکن سپاس دریافت شد");
                    // No proxy is involved in this flow, so ProxyToken is an empty string rather
                    // than null.
                    return new ZenbetixApiSession
                    {
                        ProxyToken = "",
                        ZenbetixToken = token
                    };
                }
            }
        }

        private async Task<string> GetProxyTokenAsync(CancellationToken cancellationToken)
        {
            // id is sent as the number 0, not a string, because the dictionary holds object
            // values.
            string body = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                ["id"] = 0,
                ["name"] = ZenbetixDefaults.TokenProxyUsername,
                ["password"] = ZenbetixDefaults.TokenProxyPassword
            });

            using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
            using (HttpResponseMessage response = await _httpClient.PostAsync(
                ZenbetixDefaults.TokenProxyAuthUrl,
                content,
                cancellationToken).ConfigureAwait(false))
            {
                string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw CreateAuthException($"دریافت توکن واسط ناموفق بود: {(int)response.StatusCode} {responseText}");

                // FindJsonString matches names exactly, so both casings are tried; the first match
                // anywhere in the tree wins.
                string token = FindJsonString(responseText, "message") ?? FindJsonString(responseText, "Message");
                if (string.IsNullOrWhiteSpace(token))
                    throw CreateAuthException("توکن واسط در پاسخ AuthHelpers پیدا نشد.");

                return token;
            }
        }

        /// <summary>
        /// Returns null when neither form yields a token, which the caller turns into an exception.
        /// </summary>
        private static string ParseZenbetixToken(string responseText)
        {
            string direct = TryParseAccessToken(responseText);
            if (!string.IsNullOrWhiteSpace(direct)) return direct;

            // The data value comes back as a plain string or as compact JSON, so either
            // {"data":"{\"access_token\":\"x\"}"} or {"data":{"access_token":"x"}} produces text
            // that is parsed again below.
            string dataToken = FindJsonString(responseText, "data") ?? FindJsonString(responseText, "Data");
            if (!string.IsNullOrWhiteSpace(dataToken)) return TryParseAccessToken(dataToken);
            return null;
        }

        private static string TryParseAccessToken(string responseText)
        {
            // Only JsonException becomes null, so callers treat malformed JSON as a missing token;
            // any other exception propagates.
            try
            {
                return ZenbetixResponseParser.ParseAccessToken(responseText);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reports the message only when progress is given, and attaches the inner exception only
        /// when one is supplied.
        /// </summary>
        private static InvalidOperationException CreateAuthException(
            string message,
            Exception innerException = null,
            IProgress<string> statusProgress = null)
        {
            Report(statusProgress, message);

            if (innerException == null) return new InvalidOperationException(message);
            return new InvalidOperationException(message, innerException);
        }

        private static AuthenticationHeaderValue CreateBasicAuthorization(string authorization)
        {
            // Takes either a bare credential or a full header value; for example, "  basic abc "
            // becomes "abc", so the header never reads "Basic Basic ...". A null value throws
            // here.
            string value = authorization.Trim();
            if (value.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                value = value.Substring("Basic ".Length).Trim();
            return new AuthenticationHeaderValue("Basic", value);
        }

        private static string FindJsonString(string responseText, string propertyName)
        {
            try
            {
                // A body that is not JSON gives null, just as a missing property does.
                JToken token = JToken.Parse(responseText);
                return TryFindJsonString(token, propertyName);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Searches depth-first in document order, checking each property's name before descending
        /// into its value.
        /// </summary>
        private static string TryFindJsonString(JToken token, string propertyName)
        {
            if (token is JObject obj)
            {
                foreach (JProperty prop in obj.Properties())
                {
                    // A match returns at once, even if its value is blank.
                    if (string.Equals(prop.Name, propertyName, StringComparison.Ordinal))
                    {
                        // Non-string values come back as compact JSON. For example,
                        // {"data":{"access_token":"x"}} searched for "data" yields
                        // {"access_token":"x"}, which ParseZenbetixToken parses again.
                        return prop.Value.Type == JTokenType.String
                            ? prop.Value.Value<string>()
                            : prop.Value.ToString(Formatting.None);
                    }

                    // Blank results from nested values are skipped so the search goes on to later
                    // siblings; in {"a":{"message":""},"message":"t"}, a search for "message"
                    // returns "t".
                    string nested = TryFindJsonString(prop.Value, propertyName);
                    if (!string.IsNullOrWhiteSpace(nested)) return nested;
                }
            }
            else if (token is JArray arr)
            {
                foreach (JToken child in arr)
                {
                    string nested = TryFindJsonString(child, propertyName);
                    if (!string.IsNullOrWhiteSpace(nested)) return nested;
                }
            }

            // Scalars, and containers with no match, give null.
            return null;
        }

        private static void Report(IProgress<string> progress, string message)
        {
            // Progress is optional throughout, so a null reporter is simply ignored.
            if (progress == null) return;
            progress.Report(message);
        }
    }
}
