/*
 * Acts as the general server itself with a raw listener, so the test controls the bytes. It sends
 * a frame whose element never closes, followed by a complete frame, each ended by '\0'. The client
 * must still act on the second frame.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

public class ReceiveTests : IDisposable
{
    public void Dispose() => Session.Stop();

    [Fact]
    public void FrameThatNeverClosesDoesNotStopTheFramesBehindIt()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Session.Start(withServer: false, generalPort: ((IPEndPoint)server.LocalEndpoint).Port);
        using var client = server.AcceptTcpClient();
        // The one client is already accepted, so the listener is no longer needed.
        server.Stop();
        byte[] frames = Encoding.UTF8.GetBytes("<Data><m009 01=\"0\"\0<Data><m009 01=\"2\"/></Data>\0");
        client.GetStream().Write(frames, 0, frames.Length);
        Assert.True(Session.Shows("Đăng ký nick mới thành công."));
    }
}
