using System.Collections.Generic;

namespace Maximum.Core;

/// <summary>
/// Pairs per-playlist player demand with the registered server list.
/// </summary>
public sealed record GameServerDemand(List<PlaylistDemand> Demand, List<RegisteredGameServer> Servers);
/// <summary>
/// Players is the count waiting in this playlist.
/// </summary>
public sealed record PlaylistDemand(string Playlist, int Players);
/// <summary>
/// One game server in the registered server list.
/// </summary>
public sealed record RegisteredGameServer;
