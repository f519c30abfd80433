/*
 * Starts the built backend API as a child dotnet process on a free loopback port and waits until
 * the port accepts connections. Its standard output is collected for tests to read through Log.
 * xUnit creates one instance for the "backend" collection and disposes it after that collection's
 * last test, which kills the process.
 */
using System.Diagnostics;
using System.Net.Sockets;

namespace RenbeNor.Tests.Helpers;

/// <summary>
/// Runs the backend's stand-in (stubs/RenbeNor.Api) on a free loopback port, with a fresh store
/// from its seed, for the tests of one collection.
/// </summary>
public sealed class Backend : IDisposable
{
    private readonly Process process;
    private readonly System.Text.StringBuilder log = new();
    public string ApiBaseUrl { get; }

    /// <summary>The stand-in's console so far (it "mails" reset links there).</summary>
    public string Log { get { lock (log) return log.ToString(); } }

    public Backend()
    {
        var port = FreePort();
        // From the test project's bin/<configuration>/net10.0, five levels up is the repository
        // root. The parent folder's name is the build configuration, so the API must be built in
        // the same one.
        var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", ".."));
        var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent!.Name;
        var dll = Path.Combine(root, "stubs", "RenbeNor.Api", "bin", configuration, "net10.0", "RenbeNor.Api.dll");
        var info = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}")
        {
            WorkingDirectory = Path.GetDirectoryName(dll)!,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        process = Process.Start(info)!;
        process.OutputDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        // Error output is read and dropped so its redirected pipe keeps draining.
        process.ErrorDataReceived += (_, _) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        ApiBaseUrl = $"http://127.0.0.1:{port}/api/";
        WaitUntilListening(port);
    }

    private static int FreePort()
    {
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void WaitUntilListening(int port)
    {
        var deadline = DateTime.UtcNow.AddSeconds(60);
        // Connection attempts repeat every 200 ms for up to 60 seconds and stop early if the
        // process has exited.
        while (DateTime.UtcNow < deadline && !process.HasExited)
        {
            try
            {
                using var client = new TcpClient("127.0.0.1", port);
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(200);
            }
        }
        throw new InvalidOperationException("The backend stand-in did not start.");
    }

    public void Dispose()
    {
        if (!process.HasExited)
        {
            process.Kill(true);
        }
        process.Dispose();
    }
}

[CollectionDefinition("backend")]
public class BackendCollection : ICollectionFixture<Backend> { }
