using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using PuppeteerSharp;
using Xunit;

/// <summary>Starts the site with the README's start command, on its own port and database file.</summary>
public sealed class SiteFixture : IDisposable
{
    readonly Process process;
    readonly string dbPath = Path.Combine(Path.GetTempPath(), "cap-test-" + Guid.NewGuid().ToString("N") + ".db");
    public string BaseUrl { get; }
    public static string Root => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

    public SiteFixture()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["PORT"] = port.ToString();
        psi.Environment["CAP_DB"] = dbPath;
        process = Process.Start(psi);
        process.OutputDataReceived += (s, e) => { };
        process.ErrorDataReceived += (s, e) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using HttpClient c = new HttpClient();
        for (int i = 0; i < 240; i++)
        {
            try { if (c.GetAsync(BaseUrl + "Login.aspx").Result.StatusCode == HttpStatusCode.OK) return; }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
        throw new InvalidOperationException("the site did not start");
    }

    /// <summary>Runs SQL on the site's database: the attendance device's records, which no page makes.</summary>
    public void Sql(string sql)
    {
        using Process p = Process.Start(new ProcessStartInfo("sqlite3", new[] { dbPath, sql }) { UseShellExecute = false, RedirectStandardError = true });
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
    }

    /// <summary>A designation and an employee (E&lt;2&gt;, id 40002, Computer Science) whose names hold markup characters.</summary>
    public void AddNamesWithMarkup() =>
        Sql("INSERT OR IGNORE INTO Designations VALUES (10, 'Lab <Asst>', 'T', 5, 'N'); " +
            "INSERT OR IGNORE INTO Employees (EmployeeId, EmployeeCode, EmployeeName, DepartmentId, DesignationId) VALUES (40002, 'E<2>', 'Rao & <Sons>', 2, 10)");

    public void Dispose()
    {
        process.Kill(true);
        process.WaitForExit();
        File.Delete(dbPath);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>One signed-in browser: pages and their Ajax calls.</summary>
public sealed class Browser
{
    readonly HttpClient http;
    readonly string baseUrl;

    public Browser(SiteFixture site, string code = "E001")
    {
        baseUrl = site.BaseUrl;
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(baseUrl) };
        if (code != null)
            Assert.DoesNotContain("Unknown employee code", Get("Login.aspx?code=" + code));
    }

    public string Get(string path) => Response(path).Content.ReadAsStringAsync().Result;

    public HttpResponseMessage Response(string path) => http.GetAsync(path).Result;

    /// <summary>A page method through the Ajax handler, as the page's proxy calls it: its value, after no error.</summary>
    public JsonElement Call(string type, string method, params object[] args)
    {
        HttpResponseMessage r = http.PostAsync("ajax.axd?type=" + type + "&method=" + method,
            new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json")).Result;
        using JsonDocument doc = JsonDocument.Parse(r.Content.ReadAsStringAsync().Result);
        Assert.Equal(JsonValueKind.Null, doc.RootElement.GetProperty("error").ValueKind);
        return doc.RootElement.GetProperty("value").Clone();
    }

    /// <summary>A click on a control that posts the page back (__doPostBack): the form's hidden fields with the event target.</summary>
    public HttpResponseMessage PostBack(string path, string target)
    {
        string page = Get(path);
        List<KeyValuePair<string, string>> fields = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"")
            .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
        fields.Add(new KeyValuePair<string, string>("__EVENTTARGET", target));
        fields.Add(new KeyValuePair<string, string>("__EVENTARGUMENT", ""));
        return http.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
    }

    public string CallText(string type, string method, params object[] args) => Call(type, method, args).GetString();
}

/// <summary>Debian's Chromium, headless, signed in as an employee on a page: the page's own scripts run as a person uses them.</summary>
public sealed class Chrome : IDisposable
{
    readonly IBrowser browser;
    public IPage Page { get; }

    public Chrome(SiteFixture site, string code, string path)
    {
        browser = Puppeteer.LaunchAsync(new LaunchOptions { ExecutablePath = "/usr/bin/chromium", Headless = true,
            Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--disable-component-update", "--disable-sync", "--no-first-run" } }).Result;
        Page = browser.NewPageAsync().Result;
        Page.Dialog += (s, e) => e.Dialog.Accept();
        Page.GoToAsync(site.BaseUrl + "Login.aspx?code=" + code + "&ReturnUrl=" + Uri.EscapeDataString(path), WaitUntilNavigation.Networkidle0).Wait();
    }

    public T Eval<T>(string js) => Page.EvaluateExpressionAsync<T>(js).Result;

    /// <summary>Runs the script, then waits until the condition holds.</summary>
    public void Run(string js, string until)
    {
        Page.EvaluateExpressionAsync(js).Wait();
        Page.WaitForExpressionAsync(until, new WaitForFunctionOptions { Timeout = 10000 }).Wait();
    }

    public void Dispose() => browser.CloseAsync().Wait();
}
