// Stand-in of the game's servers: the base of every server (general, card-game, casino). A server listens
// on 127.0.0.1, runs one thread per client, cuts the client's requests "@%^%@LEN@#^#@BODY" (BODY plain
// or in Global.Encrypt's digit form), and calls the method marked [Message("code")] for the request's
// first field, under the lock of the shared World.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class MessageAttribute : Attribute
{
    public readonly string Code;
    public MessageAttribute(string code) { Code = code; }
}

// Marks a game server class for GameServerHost: the game IDs it serves (m002), with one instance and port
// for all of them, or with PortPerGame one instance and port per game (Server.GameID tells which).
[AttributeUsage(AttributeTargets.Class)]
public class ServesAttribute : Attribute
{
    public readonly int[] GameIDs;
    public bool PortPerGame;
    public ServesAttribute(params int[] gameIDs) { GameIDs = gameIDs; }
}

public abstract class Server
{
    public World World;
    public int GameID;
    public int Port;
    public readonly List<Connection> Connections = new();
    readonly Dictionary<string, Action<Connection, string[]>> handlers = new();
    TcpListener listener;

    // The [Message] methods of this class and its bases up to Server (a subclass's method wins).
    protected Server()
    {
        for (var type = GetType(); type != typeof(Server); type = type.BaseType)
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                foreach (var message in method.GetCustomAttributes<MessageAttribute>())
                    handlers.TryAdd(message.Code, method.CreateDelegate<Action<Connection, string[]>>(this));
    }

    public virtual void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public virtual void Stop()
    {
        listener.Stop();
        lock (World) foreach (var connection in Connections.ToArray()) connection.Close();
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                var connection = new Connection(this, listener.AcceptSocket());
                lock (World) Connections.Add(connection);
                new Thread(connection.Receive) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    // BODY is CMD + ";" + key: the fields given to a handler are CMD's, fields[0] being the code.
    internal void Dispatch(Connection connection, string body)
    {
        lock (World)
        {
            try
            {
                if (!body.Contains(';')) body = Wire.Decrypt(body);
                var fields = body.Split(';')[..^1];
                if (fields.Length > 0 && handlers.TryGetValue(fields[0], out var handler)) handler(connection, fields);
                else if (fields.Length > 0 && fields[0] != "") Console.WriteLine($"{GetType().Name}: no answer to {body}");
            }
            catch (Exception error)
            {
                Console.WriteLine($"{GetType().Name}: {body}: {error.Message}");
            }
        }
    }

    internal void Closed(Connection connection)
    {
        lock (World)
        {
            if (Connections.Remove(connection)) OnClosed(connection);
        }
    }

    protected virtual void OnClosed(Connection connection) { }
}

public class Connection
{
    public readonly Server Server;
    public Account Account;
    public object State;
    readonly Socket socket;

    public Connection(Server server, Socket socket)
    {
        Server = server;
        this.socket = socket;
    }

    public string Address => ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();

    internal void Receive()
    {
        var decoder = Encoding.UTF8.GetDecoder();
        var bytes = new byte[4096];
        var chars = new char[4097];
        var text = new StringBuilder();
        try
        {
            int count;
            while ((count = socket.Receive(bytes)) > 0)
            {
                text.Append(chars, 0, decoder.GetChars(bytes, 0, count, chars, 0));
                while (true)
                {
                    var pending = text.ToString();
                    int start = pending.IndexOf("@%^%@"), lengthEnd = start < 0 ? -1 : pending.IndexOf("@#^#@", start);
                    if (lengthEnd < 0) break;
                    int length = int.Parse(pending[(start + 5)..lengthEnd]);
                    if (pending.Length < lengthEnd + 5 + length) break;
                    text.Remove(0, lengthEnd + 5 + length);
                    Server.Dispatch(this, pending.Substring(lengthEnd + 5, length));
                }
            }
        }
        catch (Exception) { }
        Close();
        Server.Closed(this);
    }

    public void Close() => socket.Close();

    // A reply or push: "<Data><code name="value" …/></Data>" and NULs.
    public void Send(string code, params object[] attributes) => Write("<Data>" + Wire.Element(code, attributes) + "</Data>");

    // A frame without <Data>, as the game sockets want a plain 009.
    public void SendBare(string code, params object[] attributes) => Write(Wire.Element(code, attributes));

    // Frames are ASCII (Wire.Element) and padded with NULs to whole 512-byte reads of the client, so that no
    // read of the client cuts the "<Data>" of a following frame (PROTOCOL.md §1.6).
    void Write(string frame)
    {
        var bytes = Encoding.ASCII.GetBytes(frame.PadRight((frame.Length / 512 + 1) * 512, '\0'));
        lock (socket)
        {
            try { socket.Send(bytes); }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }
    }
}

public static class Wire
{
    // <code name="value" …/> from name, value pairs; values in the invariant culture, with '&', '<', '>',
    // '"', '=' and every non-ASCII character as character references, so that the client's renaming of
    // "NN=" never touches a value and a UTF-8 character is never cut between reads.
    public static string Element(string code, object[] attributes)
    {
        var xml = new StringBuilder("<").Append(code);
        for (int i = 0; i < attributes.Length; i += 2)
        {
            var value = Convert.ToString(attributes[i + 1], CultureInfo.InvariantCulture) ?? "";
            xml.Append(' ').Append(attributes[i]).Append("=\"");
            for (int c = 0; c < value.Length; c++)
            {
                if (value[c] is '&' or '<' or '>' or '"' or '=' || value[c] > '~')
                {
                    int point = char.IsSurrogatePair(value, c) ? char.ConvertToUtf32(value[c], value[++c]) : value[c];
                    xml.Append("&#").Append(point).Append(';');
                }
                else xml.Append(value[c]);
            }
            xml.Append('"');
        }
        return xml.Append("/>").ToString();
    }

    // Global.Decrypt: the last 3 digits are the key; each group "abc" is the character "bca" - 50 - key.
    public static string Decrypt(string digits)
    {
        int key = int.Parse(digits[^3..]);
        var text = new StringBuilder();
        for (int i = 0; i + 3 < digits.Length; i += 3)
            text.Append((char)(int.Parse("" + digits[i + 1] + digits[i + 2] + digits[i]) - 50 - key));
        return text.ToString();
    }

    // Global.Encrypt with a given key (000-255): each character c as the digits of c + 50 + key, padded to 3,
    // in the order [2][0][1], then the key.
    public static string Encrypt(string text, int key)
    {
        var digits = new StringBuilder();
        foreach (var c in text)
        {
            var number = (c + 50 + key).ToString().PadLeft(3, '0');
            digits.Append(number[2]).Append(number[0]).Append(number[1]);
        }
        return digits.Append(key.ToString("000")).ToString();
    }
}
