using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace Maximum.Core;

/// <summary>
/// Static helpers with no state of their own besides one shared HttpClient, so callers can hit them
/// from any thread without setup.
/// </summary>
public static class NetworkInfo
{
    // Reads the "ip=" line of the trace page that TRACE_URL names, or of Cloudflare's when it is unset.
    public static async Task<string> PublicIPv4Async(CancellationToken cancel = default) =>
        (await Http.GetStringAsync(Environment.GetEnvironmentVariable("TRACE_URL") ?? "https://1.1.1.1/cdn-cgi/trace", cancel))
            .Split('\n')
            .FirstOrDefault(line => line.StartsWith("ip="))
            ?.Substring(3).Trim()
        ?? throw new InvalidOperationException("Couldn't find this PC's public IP.");

    // The first IPv4 address of an interface that's up, isn't loopback, and has
    // an IPv4 default gateway.
    public static string? LanIPv4() =>
        (
            from ni in NetworkInterface.GetAllNetworkInterfaces()
            where ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback
            let props = ni.GetIPProperties()
            where props.GatewayAddresses.Any(gateway => gateway.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !gateway.Address.Equals(IPAddress.Any))
            from unicast in props.UnicastAddresses
            where unicast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
            select unicast.Address.ToString()
        ).FirstOrDefault();

    /// <summary>
    /// One client is reused for every call instead of one per request. The 10-second timeout makes
    /// PublicIPv4Async throw rather than hang when the trace service is unreachable, on top of any
    /// cancel token passed in.
    /// </summary>
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(10) };
}
