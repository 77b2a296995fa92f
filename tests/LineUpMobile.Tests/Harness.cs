using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Starts the API stand-in on a free loopback port and runs the app on the stand-in phone as its
/// own process, with a script of inputs and a home folder of its own.
/// </summary>
public sealed class ApiServer : IDisposable
{
    static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    readonly Process process;
    public readonly string Url;

    public ApiServer() : this(Output("stubs/LineUpApi")) { }

    /// <summary>Runs the stand-in from its build output, or from a copy of it in folder.</summary>
    internal ApiServer(string folder)
    {
        Url = $"http://localhost:{FreePort()}/";
        process = Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(folder, "LineUpApi.dll")} --urls {Url}") { RedirectStandardOutput = true });
        using var client = new HttpClient();
        for (int tries = 0; ; tries++)
        {
            try { client.GetStringAsync(Url + "api/reviews").Wait(); return; }
            catch (AggregateException) when (tries < 100) { Thread.Sleep(100); }
        }
    }

    public static string Output(string project) => Path.Combine(Root, project, "bin", Configuration, "net10.0");

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Registers a user through the API and returns its token JSON.</summary>
    public JObject Register(string email, string fullName = "Test User")
    {
        using var client = new HttpClient();
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = email, ["password"] = "secret1", ["confirmPassword"] = "secret1", ["fullName"] = fullName, ["phoneNumber"] = "0123" });
        return JObject.Parse(client.PostAsync(Url + "api/account/register", form).Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
    }

    public void Dispose() => process.Kill();
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ApiServer> { }

public static class Phone
{
    /// <summary>
    /// Runs the app once on the phone with these inputs and returns what it printed; inputs that
    /// begin with "offline" start the phone without a network.
    /// </summary>
    public static string Run(string server, string home, params string[] inputs)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(ApiServer.Output("LineUpMobile.Droid"), "LineUpMobile.Droid.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            Environment = { ["HOME"] = home, ["LINEUP_SERVER_URI"] = server },
        };
        if (inputs.Length > 0 && inputs[0] == "offline")
            start.Environment["PHONE_OFFLINE"] = "1";
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", inputs) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, output);
        return output;
    }

    public static string NewHome() => Directory.CreateTempSubdirectory("phone").FullName;

    /// <summary>The screen printed after the last time this input was given.</summary>
    public static string After(this string output, string input)
    {
        string screen = output.Substring(output.LastIndexOf("> " + input + "\n") + input.Length + 3);
        int next = screen.IndexOf("\n> ");
        return next < 0 ? screen : screen.Substring(0, next);
    }

    /// <summary>What was printed before this input was first given.</summary>
    public static string Until(this string output, string input) => output.Substring(0, output.IndexOf("> " + input + "\n"));

    public static string[] SignIn(string email) => new[] { "tap Profile", "tap Login", "type Email: " + email, "type Password: secret1", "tap Login" };
}
