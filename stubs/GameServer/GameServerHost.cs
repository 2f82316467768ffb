// Stand-in of the game's servers: starts the general server and one game server per [Serves] class (or per
// game, with PortPerGame) on 127.0.0.1, all sharing one World. Tests call Start(0) for free ports, then Stop().
using System.Reflection;

public static class GameServerHost
{
    public static World World;
    // Game ID → the game server that serves it, for m002.
    public static readonly Dictionary<int, Server> GameServers = new();
    // The general server first, then the game servers; a game server's index is its number in m002.
    public static readonly List<Server> Servers = new();

    // Starts on generalPort (0: a free port) and, for the game servers, the ports after it (or free ports); the
    // general server calls version current (default 1.9). Returns the ports used: key 0 the general server,
    // other keys the game IDs.
    public static Dictionary<int, int> Start(int generalPort, string version = null)
    {
        World = new World();
        var general = new GeneralServer { World = World, CurrentVersion = version ?? "1.9" };
        general.Start(generalPort);
        Servers.Add(general);
        var ports = new Dictionary<int, int> { [0] = general.Port };
        foreach (var type in Assembly.GetExecutingAssembly().GetTypes().OrderBy(type => type.Name))
        {
            var serves = type.GetCustomAttribute<ServesAttribute>();
            if (serves == null || type.IsAbstract) continue;
            foreach (var gameIDs in serves.PortPerGame ? serves.GameIDs.Select(id => new[] { id }) : new[] { serves.GameIDs })
            {
                var server = (Server)Activator.CreateInstance(type);
                server.World = World;
                server.GameID = gameIDs.Length == 1 ? gameIDs[0] : 0;
                server.Start(generalPort == 0 ? 0 : generalPort + Servers.Count);
                Servers.Add(server);
                foreach (var id in gameIDs) ports[id] = (GameServers[id] = server).Port;
            }
        }
        return ports;
    }

    public static void Stop()
    {
        foreach (var server in Servers) server.Stop();
        Servers.Clear();
        GameServers.Clear();
    }
}
