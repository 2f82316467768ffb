// Stand-in of the Unity player's start, for running this client without Unity: dotnet run --project stubs/UnityPlayer [-- CONFIG]
using System;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Player.Start(args.Length > 0 ? args[0] : "config/General.xml");
        Player.Run(Console.In);
    }
}
