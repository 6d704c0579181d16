// Local stand-in used by tests and local runs. It fakes three remote services in one process:
// the vendor's token proxy, the national health-record gateway (proxy and direct OAuth paths)
// and the vendor's update/message download server. Nothing here talks to a real service.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

var cfg = builder.Configuration;
string Opt(string key) => cfg[key] ?? "";
var proxyUser = Opt("proxy-username");
var proxyPass = Opt("proxy-password");
var oauthBasic = Opt("oauth-basic");
var oauthUser = Opt("oauth-username");
var oauthPass = Opt("oauth-password");
var updateVersion = Opt("update-version");
var updateZipUrl = Opt("update-zip-url");
var message = Opt("message");

var app = builder.Build();
var state = new GatewayState();

app.Lifetime.ApplicationStarted.Register(() =>
{
    foreach (var url in app.Urls) Console.WriteLine($"listening on {url}");
});

// ---------- token proxy ----------
app.MapPost("/AuthHelpers", async (HttpRequest req) =>
{
    var body = await ReadJson(req);
    var name = Prop(body, "name")?.ToString();
    var password = Prop(body, "password")?.ToString();
    if (proxyUser.Length == 0 || name != proxyUser || password != proxyPass)
        return Results.Json(new { message = "unauthorized" }, statusCode: 401);
    return Results.Json(new { message = state.Issue(state.ProxyTokens) });
});

app.MapGet("/ZenbetixToken", (HttpRequest req) =>
{
    if (!state.ProxyTokens.ContainsKey(Bearer(req) ?? ""))
        return Results.Json(new { message = "unauthorized" }, statusCode: 401);
    return Results.Json(new { data = new { access_token = state.Issue(state.ServiceTokens) } });
});

// ---------- direct OAuth ----------
app.MapPost("/oauth/token", async (HttpRequest req) =>
{
    var invalid = Results.Json(new { error = "invalid_grant" }, statusCode: 401);
    if (oauthBasic.Length == 0 || req.Headers.Authorization.ToString() != "Basic " + oauthBasic) return invalid;
    if (!req.HasFormContentType) return invalid;
    var form = await req.ReadFormAsync();
    if (form["grant_type"] != "password" || form["username"] != oauthUser || form["password"] != oauthPass
        || oauthUser.Length == 0)
        return invalid;
    return Results.Json(new { access_token = state.Issue(state.DirectTokens), token_type = "bearer" });
});

// ---------- health-record gateway ----------
app.MapPost("/ZenbetixGateway/Admission", (HttpRequest req) => Gateway(req, proxyPath: true, lab: false));
app.MapPost("/api/client/apim/v1/mohmeservices/gwHisLive/HISLiveAdmission", (HttpRequest req) => Gateway(req, proxyPath: false, lab: false));
app.MapPost("/ZenbetixGateway/LabResult", (HttpRequest req) => Gateway(req, proxyPath: true, lab: true));
app.MapPost("/api/client/apim/v1/zenbetix/gwlaboratoryresult/LISSaveLaboratoryResult", (HttpRequest req) => Gateway(req, proxyPath: false, lab: true));

async Task<IResult> Gateway(HttpRequest req, bool proxyPath, bool lab)
{
    var raw = await new StreamReader(req.Body, Encoding.UTF8).ReadToEndAsync();
    JsonNode? body = null;
    var parsed = true;
    try { body = raw.Length == 0 ? null : JsonNode.Parse(raw); } catch (JsonException) { parsed = false; }

    var (status, payload) = Check(req, proxyPath, lab, body, parsed);
    state.Record(new Received(req.Path, Header(req, "Authorization"), Header(req, "ZenbetixToken"), status,
        parsed ? body?.DeepClone() : JsonValue.Create(raw)));
    return Results.Json(payload, statusCode: status);
}

(int, object) Check(HttpRequest req, bool proxyPath, bool lab, JsonNode? body, bool parsed)
{
    var forced = state.TakeFailure();
    if (forced is int fs) return (fs, new { errorMessage = "temporarily unavailable" });

    var bearer = Bearer(req) ?? "";
    if (proxyPath)
    {
        if (!state.ProxyTokens.ContainsKey(bearer)) return Unauthorized("unknown or missing proxy bearer token");
        if (!state.ServiceTokens.ContainsKey(Header(req, "ZenbetixToken") ?? "")) return Unauthorized("unknown or missing ZenbetixToken header");
    }
    else if (!state.DirectTokens.ContainsKey(bearer)) return Unauthorized("unknown or missing bearer token");

    if (!parsed || body is not JsonObject) return Bad("body must be a JSON object");
    if (Prop(body, "Center") is not JsonObject center || string.IsNullOrWhiteSpace(Str(Prop(center, "SiamId")))) return Bad("Center.SiamId is required");
    if (Prop(body, "Admission") is not JsonObject admission) return Bad("Admission object is required");

    if (!lab)
    {
        if (Prop(body, "Patient") is not JsonObject patient) return Bad("Patient object is required");
        var code = Str(Prop(patient, "NationalCode"));
        string patientKey;
        if (!string.IsNullOrWhiteSpace(code))
        {
            if (!ValidNationalCode(code)) return Bad($"Patient.NationalCode '{code}' is not a valid national code");
            patientKey = "nc:" + code.Trim().PadLeft(10, '0');
        }
        else
        {
            var booklet = Str(Prop(patient, "BookletNumber"));
            if (string.IsNullOrWhiteSpace(booklet)) return Bad("Patient.NationalCode or Patient.BookletNumber is required");
            patientKey = "bk:" + booklet.Trim();
        }
        if (string.IsNullOrWhiteSpace(Str(Prop(admission, "ReceptionId")))) return Bad("Admission.ReceptionId is required");
        var patientUid = state.PatientUid(patientKey);
        var compositionUid = Guid.NewGuid().ToString();
        state.Compositions[compositionUid] = patientUid;
        return (200, Success(compositionUid, patientUid));
    }

    var admissionUid = Str(Prop(admission, "CompositionUID"));
    if (string.IsNullOrWhiteSpace(admissionUid)) return Bad("Admission.CompositionUID is required");
    if (!state.Compositions.TryGetValue(admissionUid.Trim(), out var labPatient))
        return Bad($"Admission.CompositionUID '{admissionUid}' is not a known admission");
    if (Prop(body, "Tests") is not JsonArray { Count: > 0 }) return Bad("Tests must be a non-empty array");
    return (200, Success(Guid.NewGuid().ToString(), labPatient));
}

static (int, object) Unauthorized(string why) => (401, new { errorMessage = why });
static (int, object) Bad(string why) => (400, new { errorMessage = why });
static object Success(string compositionUid, string patientUid) =>
    new { CompositionUID = compositionUid, MessageUID = Guid.NewGuid().ToString(), PatientUID = patientUid };

// ---------- update / message server ----------
app.MapGet("/update.xml", () => Results.Text(
    $"<update><version>{SecurityElement.Escape(updateVersion)}</version><url>{SecurityElement.Escape(updateZipUrl)}</url></update>",
    "text/xml", Encoding.UTF8));

app.MapGet("/update.zip", () =>
{
    var notePath = Path.Combine(AppContext.BaseDirectory, "update-note.txt");
    using var ms = new MemoryStream();
    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, leaveOpen: true))
        zip.CreateEntryFromFile(notePath, "update-note.txt");
    return Results.File(ms.ToArray(), "application/zip", "update.zip");
});

app.MapGet("/messageV2.txt", () => Results.Text(message, "text/plain", Encoding.UTF8));

// ---------- test helpers ----------
app.MapGet("/_test/received", () =>
{
    var list = new JsonArray();
    foreach (var r in state.Snapshot())
        list.Add(new JsonObject
        {
            ["path"] = r.Path, ["authorization"] = r.Authorization, ["zenbetixToken"] = r.ZenbetixToken,
            ["status"] = r.Status, ["body"] = r.Body?.DeepClone(),
        });
    return Results.Text(list.ToJsonString(), "application/json", Encoding.UTF8);
});

app.MapPost("/_test/reset", () => { state.Reset(); return Results.Json(new { ok = true }); });

app.MapPost("/_test/fail", (int? count, int? status) =>
{
    state.SetFailures(count ?? 1, status ?? 503);
    return Results.Json(new { ok = true, count = count ?? 1, status = status ?? 503 });
});

app.Run();

// ---------- helpers ----------
static async Task<JsonNode?> ReadJson(HttpRequest req)
{
    try { return await JsonNode.ParseAsync(req.Body); } catch (JsonException) { return null; }
}

// Property lookup that ignores case, so camelCase and PascalCase payloads both work.
static JsonNode? Prop(JsonNode? node, string name)
{
    if (node is not JsonObject obj) return null;
    if (obj.TryGetPropertyValue(name, out var exact)) return exact;
    foreach (var kv in obj)
        if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
    return null;
}

// String value of a JSON scalar (numbers are accepted too, e.g. a national code sent as a number).
static string? Str(JsonNode? node) => node is JsonValue v
    ? (v.TryGetValue<string>(out var s) ? s : v.GetValueKind() == JsonValueKind.Number ? v.ToJsonString() : null)
    : null;

static string? Header(HttpRequest req, string name) =>
    req.Headers.TryGetValue(name, out var v) ? v.ToString() : null;

static string? Bearer(HttpRequest req)
{
    var auth = req.Headers.Authorization.ToString();
    return auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? auth[7..].Trim() : null;
}

static bool ValidNationalCode(string code)
{
    code = code.Trim();
    if (code.Length == 0 || code.Length > 10 || !code.All(char.IsAsciiDigit)) return false;
    code = code.PadLeft(10, '0');
    if (code.All(c => c == code[0])) return false;
    var s = 0;
    for (var i = 0; i < 9; i++) s += (code[i] - '0') * (10 - i);
    var r = s % 11;
    return code[9] - '0' == (r < 2 ? r : 11 - r);
}

record Received(string Path, string? Authorization, string? ZenbetixToken, int Status, JsonNode? Body);

sealed class GatewayState
{
    public ConcurrentDictionary<string, byte> ProxyTokens { get; } = new();
    public ConcurrentDictionary<string, byte> ServiceTokens { get; } = new();
    public ConcurrentDictionary<string, byte> DirectTokens { get; } = new();
    public ConcurrentDictionary<string, string> Compositions { get; } = new(); // admission CompositionUID -> PatientUID
    private readonly ConcurrentDictionary<string, string> _patients = new();  // patient key -> PatientUID
    private readonly List<Received> _received = new();
    private readonly object _lock = new();
    private int _failCount, _failStatus;

    public string Issue(ConcurrentDictionary<string, byte> set)
    {
        var token = Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();
        set[token] = 0;
        return token;
    }

    public string PatientUid(string key) => _patients.GetOrAdd(key, _ => Guid.NewGuid().ToString());

    public void Record(Received r) { lock (_lock) _received.Add(r); }

    public Received[] Snapshot() { lock (_lock) return _received.ToArray(); }

    public void Reset() { lock (_lock) { _received.Clear(); _failCount = 0; } }

    public void SetFailures(int count, int status) { lock (_lock) { _failCount = Math.Max(0, count); _failStatus = status; } }

    public int? TakeFailure()
    {
        lock (_lock)
        {
            if (_failCount <= 0) return null;
            _failCount--;
            return _failStatus;
        }
    }
}
