/*
 * Turns the HTTP reply of a remote send service into an ApiSendResult, and judges whether a failed
 * result is worth retrying. Parse reads the body as JSON and looks for error text under several
 * property names, searching nested objects and arrays. If it finds none, it collects UIDs and
 * requires a composition UID together with a 2xx status for success. Bodies that are not JSON are
 * judged by HTTP status alone. ParseAccessToken reuses the same recursive lookup, and
 * LooksTransient reads the StatusCode, Message and RawResponse strings that Parse fills in.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenbetix.Core;

namespace Zenbetix.Infrastructure
{
    internal static class ZenbetixResponseParser
    {
        /// <summary>
        /// The caller passes the body text it has already read; response supplies only the status
        /// code, reason phrase and success flag.
        /// </summary>
        public static ApiSendResult Parse(HttpResponseMessage response, string responseText)
        {
            var httpStatus = ((int)response.StatusCode).ToString();
            // A blank body fails even on a 2xx status, and LooksTransient treats such a result as
            // retryable.
            if (string.IsNullOrWhiteSpace(responseText))
            {
                return new ApiSendResult
                {
                    IsSuccess = false,
                    StatusCode = httpStatus,
                    Message = "پاسخ خالی از سرور دریافت شد.",
                    RawResponse = responseText
                };
            }

            try
            {
                var root = JToken.Parse(responseText);
                // Each name is searched through the whole tree before the next name is tried, so a
                // deeply nested errorMessage beats a top-level errors. Matching is ordinal and
                // case-sensitive, which is why both casings are listed.
                var errorText = FindErrorText(root, "errorMessage")
                                ?? FindErrorText(root, "ErrorMessage")
                                ?? FindErrorText(root, "errors")
                                ?? FindErrorText(root, "violations");

                if (string.IsNullOrWhiteSpace(errorText))
                {
                    // A plain message property counts as an error only when IsFailureMessage says
                    // so, because successful replies can also carry a message.
                    var message = FindErrorText(root, "message")
                                  ?? FindErrorText(root, "Message");
                    if (IsFailureMessage(response, message))
                    {
                        errorText = message;
                    }
                }

                if (!string.IsNullOrWhiteSpace(errorText))
                {
                    return new ApiSendResult
                    {
                        IsSuccess = false,
                        StatusCode = httpStatus,
                        Message = errorText,
                        RawResponse = responseText
                    };
                }

                var compositionUid = FindFirstString(root, "CompositionUID", "compositionUID", "CompositionUid", "compositionUid");
                var messageUid = FindFirstString(root, "MessageUID", "messageUID", "MessageUid", "messageUid");
                var patientUid = FindFirstString(root, "PatientUID", "patientUID", "PatientUid", "patientUid");
                // Both conditions are needed. For example, a 200 reply with body
                // {"messageUID":"x"} fails with the missing-composition message, and StatusCode
                // stays "200".
                var isSuccess = response.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(compositionUid);
                return new ApiSendResult
                {
                    IsSuccess = isSuccess,
                    StatusCode = isSuccess ? "200" : httpStatus,
                    Message = isSuccess ? "ارسال موفق" : BuildMissingCompositionMessage(response, responseText, root),
                    CompositionUid = compositionUid ?? "",
                    MessageUid = messageUid ?? "",
                    PatientUid = patientUid ?? "",
                    RawResponse = responseText
                };
            }
            catch (JsonException)
            {
                // JToken.Parse throws a JsonReaderException, which derives from JsonException. A
                // non-JSON 2xx body counts as success, but no UIDs are set here.
                return new ApiSendResult
                {
                    IsSuccess = response.IsSuccessStatusCode,
                    StatusCode = httpStatus,
                    Message = response.IsSuccessStatusCode
                        ? "ارسال انجام شد، اما پاسخ JSON نبود."
                        : $"پاسخ ناموفق از سرویس دریافت شد. وضعیت HTTP: {((int)response.StatusCode)} {response.ReasonPhrase}. متن پاسخ: {Shorten(responseText)}",
                    RawResponse = responseText
                };
            }
        }

        /// <summary>
        /// Unlike Parse, malformed JSON is not caught here and throws to the caller. Returns null
        /// when no non-blank access_token exists at any depth.
        /// </summary>
        public static string ParseAccessToken(string responseText)
        {
            var root = JToken.Parse(responseText);
            return FindString(root, "access_token");
        }

        /// <summary>
        /// Returns true for 408, 429 and 5xx codes, and for blank or "[]" bodies. It also returns
        /// true when Message contains the fragments used by Parse's empty-body text or by the
        /// composition-code texts of BuildMissingCompositionMessage, so a 2xx reply without a
        /// composition UID is retryable.
        /// </summary>
        public static bool LooksTransient(ApiSendResult result)
        {
            if (result.IsSuccess)
            {
                return false;
            }

            if (int.TryParse(result.StatusCode, out var httpStatus))
            {
                if (httpStatus == 408 || httpStatus == 429 || httpStatus >= 500)
                {
                    return true;
                }
            }

            var raw = result.RawResponse.Trim();
            return string.IsNullOrWhiteSpace(raw) ||
                   string.Equals(raw, "[]", StringComparison.Ordinal) ||
                   result.Message.Contains("پاسخ خالی", StringComparison.Ordinal) ||
                   result.Message.Contains("کد رهگیری", StringComparison.Ordinal);
        }

        private static string FindString(JToken token, string name)
        {
            // The search is depth-first: each property's own value is checked, then searched
            // inside, before the next sibling. So
            // {"a":{"CompositionUID":"x"},"CompositionUID":"y"} yields "x".
            if (token is JObject obj)
            {
                foreach (var property in obj.Properties())
                {
                    if (string.Equals(property.Name, name, StringComparison.Ordinal))
                    {
                        // Non-string values (numbers, objects) come back as compact JSON text, so a
                        // numeric UID still counts as found; a JSON null counts as blank.
                        var value = property.Value.Type == JTokenType.String
                            ? property.Value.Value<string>()
                            : property.Value.Type == JTokenType.Null ? null : property.Value.ToString(Formatting.None);
                        // A blank match does not stop the search; it goes on into that value and
                        // the later properties.
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            return value;
                        }
                    }

                    var nested = FindString(property.Value, name);
                    if (!string.IsNullOrWhiteSpace(nested))
                    {
                        return nested;
                    }
                }
            }
            else if (token is JArray array)
            {
                foreach (var item in array)
                {
                    var nested = FindString(item, name);
                    if (!string.IsNullOrWhiteSpace(nested))
                    {
                        return nested;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the tree in the same order as FindString, but each match goes through ToErrorText,
        /// so arrays and objects of errors are flattened to one string.
        /// </summary>
        private static string FindErrorText(JToken token, string name)
        {
            if (token is JObject obj)
            {
                foreach (var property in obj.Properties())
                {
                    if (string.Equals(property.Name, name, StringComparison.Ordinal))
                    {
                        var text = ToErrorText(property.Value);
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            return text;
                        }
                    }

                    var nested = FindErrorText(property.Value, name);
                    if (!string.IsNullOrWhiteSpace(nested))
                    {
                        return nested;
                    }
                }
            }
            else if (token is JArray array)
            {
                foreach (var item in array)
                {
                    var nested = FindErrorText(item, name);
                    if (!string.IsNullOrWhiteSpace(nested))
                    {
                        return nested;
                    }
                }
            }

            return null;
        }

        private static string ToErrorText(JToken value)
        {
            // Errors are flattened recursively and property names are dropped. For example,
            // {"name":["required","too long"],"age":"invalid"} becomes "required, too long,
            // invalid". Numbers and booleans come back as compact JSON text.
            return value.Type switch
            {
                JTokenType.String => string.IsNullOrWhiteSpace(value.Value<string>()) ? null : value.Value<string>(),
                JTokenType.Array => FormatErrorArray((JArray)value),
                JTokenType.Object => FormatErrorObject((JObject)value),
                JTokenType.Null or JTokenType.Undefined => null,
                _ => value.ToString(Formatting.None)
            };
        }

        private static string FormatErrorArray(JArray array)
        {
            var items = array
                .Select(ToErrorText)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .ToList();
            // An array holding only blanks or nulls gives null, so the caller keeps searching.
            return items.Count == 0 ? null : string.Join(", ", items);
        }

        private static string FormatErrorObject(JObject element)
        {
            var fragments = new System.Collections.Generic.List<string>();
            foreach (var property in element.Properties())
            {
                var formatted = ToErrorText(property.Value);
                if (!string.IsNullOrWhiteSpace(formatted))
                {
                    fragments.Add(formatted);
                }
            }

            // An object with no usable values falls back to its compact JSON. So {"errors":{}}
            // yields "{}", which still counts as error text and fails the send.
            return fragments.Count == 0 ? element.ToString(Formatting.None) : string.Join(", ", fragments);
        }

        /// <summary>
        /// Name order takes priority over position in the tree: a later name is searched only if
        /// every earlier name found nothing anywhere.
        /// </summary>
        private static string FindFirstString(JToken token, params string[] names)
        {
            foreach (var name in names)
            {
                var value = FindString(token, name);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }

            return null;
        }

        private static bool IsFailureMessage(HttpResponseMessage response, string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return false;
            }

            // On a non-2xx status, any non-blank message counts as a failure.
            if (!response.IsSuccessStatusCode)
            {
                return true;
            }

            // On a 2xx status, only keyword substrings decide. English words match
            // case-insensitively and the Persian ones match ordinally.
            return message.Contains("error", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("exception", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("failed", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("failure", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("invalid", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("not valid", StringComparison.OrdinalIgnoreCase) ||
                   message.Contains("ناموفق", StringComparison.Ordinal) ||
                   message.Contains("خطا", StringComparison.Ordinal) ||
                   message.Contains("معتبر نیست", StringComparison.Ordinal);
        }

        /// <summary>
        /// Reached only when no error text was found and the status is not 2xx or the composition
        /// UID is missing.
        /// </summary>
        private static string BuildMissingCompositionMessage(HttpResponseMessage response, string responseText, JToken root)
        {
            var statusCode = $"{((int)response.StatusCode)} {response.ReasonPhrase}".Trim();
            var shortText = Shorten(responseText);
            // The empty-array check comes first, so "[]" gets this message even on a non-2xx
            // status.
            if (root is JArray array && !array.Any())
            {
                return $"پاسخ سرویس خالی بود و کد رهگیری دریافت نشد. وضعیت HTTP: {statusCode}.";
            }

            if (!response.IsSuccessStatusCode)
            {
                return $"پاسخ ناموفق از سرویس دریافت شد. وضعیت HTTP: {statusCode}. متن پاسخ: {shortText}";
            }

            return $"کد رهگیری در پاسخ سرویس دریافت نشد. متن پاسخ: {shortText}";
        }

        private static string Shorten(string value)
        {
            value = value.Trim();
            // The text is capped at 500 characters plus "...". For example, a 600-character body
            // keeps its first 500 characters.
            return value.Length <= 500 ? value : value.Substring(0, 500) + "...";
        }
    }
}
