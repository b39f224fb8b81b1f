/*
 * Checks the LAN address against the default-route interface from /proc/net/route, and checks the
 * public address against pages served once by a local listener named in TRACE_URL.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Maximum.Core.Tests;

public class NetworkInfoTests
{
    [Fact]
    public void LanIPv4IsAnAddressOfTheDefaultRouteInterface()
    {
        // A destination field of 00000000 marks the default route, and the first field is its
        // interface name; with no such row, name is null.
        var name = File.ReadLines("/proc/net/route").Select(line => line.Split('\t')).FirstOrDefault(fields => fields[1] == "00000000")?[0];
        var lan = NetworkInfo.LanIPv4();
        if (name is null) Assert.Null(lan);
        else Assert.Contains(lan, NetworkInterface.GetAllNetworkInterfaces().Single(ni => ni.Name == name).GetIPProperties().UnicastAddresses.Select(unicast => unicast.Address.ToString()));
    }

    [Fact]
    public async Task PublicIPv4ReadsTheIpLineOrThrows()
    {
        Assert.Equal("203.0.113.7", await Serve("fl=1\nip=203.0.113.7\nts=1\n"));
        // A page with no ip= line must make the call throw.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Serve("fl=1\nts=1\n"));
    }

    /// <summary>
    /// Serves the page once on 127.0.0.1 and reads the public IPv4 from it.
    /// </summary>
    private static async Task<string> Serve(string page)
    {
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8391/");
        listener.Start();
        Environment.SetEnvironmentVariable("TRACE_URL", "http://127.0.0.1:8391/");
        // Only the first request is answered; disposing the response ends it.
        _ = listener.GetContextAsync().ContinueWith(context => { using var response = context.Result.Response; response.OutputStream.Write(Encoding.UTF8.GetBytes(page)); });
        return await NetworkInfo.PublicIPv4Async();
    }
}
