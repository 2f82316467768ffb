// Stand-in of the game's servers: `dotnet run --project stubs/GameServer [-- PORT [VERSION]]` starts the general
// server on PORT (default: the port of AddGeneralServer in config/General.xml), calling VERSION the current
// client version (default 1.9), and the game servers on the ports that follow it, then runs until stopped.
using System.Xml;

var port = args.Length > 0 ? int.Parse(args[0]) : 0;
if (args.Length == 0)
{
    var config = new XmlDocument();
    config.Load("config/General.xml");
    port = int.Parse(config.LastChild.FirstChild["AddGeneralServer"].InnerText.Split(':')[1]);
}
foreach (var (gameID, used) in GameServerHost.Start(port, args.ElementAtOrDefault(1)))
    Console.WriteLine(gameID == 0 ? $"general server on 127.0.0.1:{used}" : $"game {gameID} on 127.0.0.1:{used}");
Thread.Sleep(Timeout.Infinite);
