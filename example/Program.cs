/*
 * Prints the machine's LAN and public IPv4 addresses, then the waiting players per playlist and
 * the server count of a sample demand.
 */
using System;
using Maximum.Core;

Console.WriteLine($"LAN IPv4: {NetworkInfo.LanIPv4() ?? "none"}");
Console.WriteLine($"Public IPv4: {await NetworkInfo.PublicIPv4Async()}");
var demand = new GameServerDemand([new("solo", 40), new("duos", 12)], [new(), new()]);
foreach (var playlist in demand.Demand)
    Console.WriteLine($"{playlist.Playlist}: {playlist.Players} players waiting");
Console.WriteLine($"Registered servers: {demand.Servers.Count}");
