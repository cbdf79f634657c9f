/*
 * Holds a socket with an 8192-byte receive buffer, plus the response text and its size.
 */
using System.Net.Sockets;

public class SocketPacket
{
    public Socket thisSocket;
    public int responseStringSize;
    public string responseString;
    public byte[] dataBuffer = new byte[8192];
}
