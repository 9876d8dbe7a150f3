// Stand-in for the Manzana loyalty service: the POSProcessing.asmx SOAP service, the account
// entity service (EntityService.svc) and the manager office's personal offers GET, over HTTPS on
// 127.0.0.1 with a self-signed certificate made at start.
// Usage: dotnet ManzanaServer.dll --port N [--data PATH]
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Server.Kestrel.Core;

int port = 0;
string dataPath = Path.Combine(AppContext.BaseDirectory, "data.json");
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--port") port = int.Parse(args[++i]);
    else if (args[i] == "--data") dataPath = args[++i];
}
if (port <= 0 || port > 65535)
{
    Console.Error.WriteLine("usage: ManzanaServer --port N [--data PATH]");
    return 2;
}

var data = LoyaltyData.Load(dataPath);
var processing = new Processing(data);
var entities = new EntityStore();
var cert = MakeCertificate();

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
builder.Logging.ClearProviders();   // stdout carries only the "listening" line
builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port, l =>
{
    l.Protocols = HttpProtocols.Http1;
    l.UseHttps(cert);
}));
var app = builder.Build();

app.MapPost("/POSProcessing.asmx", ctx => Soap(ctx, processing.Handle));
app.MapPost("/EntityService.svc", ctx => Soap(ctx, entities.Handle));
app.MapGet("/ManagerOfficeService/PersonalOffer/GetAllByContact", Campaigns);

await app.StartAsync();
Console.Out.WriteLine($"listening https://127.0.0.1:{port} sha1={cert.Thumbprint.ToUpperInvariant()}");
Console.Out.Flush();
await app.WaitForShutdownAsync();
return 0;

// Self-signed server certificate for 127.0.0.1, reloaded through PKCS12 so Kestrel on Linux has the private key.
static X509Certificate2 MakeCertificate()
{
    using var rsa = RSA.Create(2048);
    var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var san = new SubjectAlternativeNameBuilder();
    san.AddIpAddress(IPAddress.Loopback);
    request.CertificateExtensions.Add(san.Build());
    request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
    request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, false));
    request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
    using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
    return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pkcs12), null);
}

// Basic auth against the data file's login and password; the WCF client first comes without
// credentials and retries after the challenge.
bool Authorized(HttpContext ctx)
{
    var header = ctx.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
    try
    {
        var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
        return pair == data.Login + ":" + data.Password;
    }
    catch (FormatException) { return false; }
}

// SOAP 1.1: the body's first element goes to the handler (under one lock: state is shared);
// a malformed request gets a SOAP fault with status 500.
async Task Soap(HttpContext ctx, Func<XElement, XElement> handle)
{
    if (!Authorized(ctx))
    {
        ctx.Response.StatusCode = 401;
        ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"manzana\"";
        return;
    }
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    XElement answer;
    try
    {
        var doc = await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, ctx.RequestAborted);
        var operation = doc.Root?.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault()
            ?? throw new FormatException("SOAP Body is empty or missing");
        lock (data) answer = handle(operation);
    }
    catch (Exception ex) when (ex is XmlException || ex is FormatException || ex is OverflowException)
    {
        ctx.Response.StatusCode = 500;
        answer = new XElement(soap + "Fault",
            new XElement("faultcode", "soap:Client"),
            new XElement("faultstring", ex.Message));
    }
    var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName),
        new XElement(soap + "Body", answer));
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    await ctx.Response.WriteAsync("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
}

// GET ...?SessionId='…'&contactid='…': the contact's personal offers as {"value":[…]}; no HTTP auth,
// the manager session id is checked instead.
IResult Campaigns(HttpContext ctx)
{
    string Query(string name) => ctx.Request.Query
        .FirstOrDefault(q => string.Equals(q.Key, name, StringComparison.OrdinalIgnoreCase)).Value.ToString().Trim().Trim('\'');
    if (!string.Equals(Query("SessionId"), data.ManagerSession, StringComparison.OrdinalIgnoreCase))
    {
        var error = new JsonObject { ["odata.error"] = new JsonObject { ["code"] = "401", ["message"] = new JsonObject { ["value"] = "Сессия не найдена или истекла" } } };
        return Results.Json(error, statusCode: 401);
    }
    var contact = Query("contactid");
    var offers = new JsonArray();
    lock (data)
    {
        var list = data.Campaigns.FirstOrDefault(c => string.Equals(c.Key, contact, StringComparison.OrdinalIgnoreCase)).Value ?? new List<JsonObject>();
        foreach (var stored in list)
        {
            var offer = (JsonObject)stored.DeepClone();
            var start = Date(offer["ActualStart"], DateTime.Today);
            var end = Date(offer["ActualEnd"], DateTime.Today.AddMonths(1));
            offer["Id"] ??= Guid.NewGuid().ToString();
            offer["Name"] ??= null;
            offer["ProductListName"] ??= null;
            offer["IsActive"] = start <= DateTime.Now && DateTime.Now <= end;
            offer["ActualStart"] = start.ToString("yyyy-MM-ddTHH:mm:ss");
            offer["ActualEnd"] = end.ToString("yyyy-MM-ddTHH:mm:ss");
            offer["ContactId"] = contact;
            offers.Add(offer);
        }
    }
    return Results.Json(new JsonObject { ["value"] = offers });
}

static DateTime Date(JsonNode node, DateTime fallback) =>
    node is JsonValue v && v.TryGetValue(out string s) && DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? d : fallback;
