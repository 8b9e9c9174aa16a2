// Stand-in for the game's matching server (the relay the `ty` framework talks to): joins each client
// that asks into a room of the size the client names (tyConfig.g_playsize), gives each a play id,
// makes the first in the room its owner, says when the room is full, forwards messages to the owner,
// the other players or all of them, and tells the rest when a player leaves (out, a new join, or a
// dropped connection). Frames: int length + byte kind + body (see src/ty/tyInterface.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class Relay
{
    const byte JOIN = 1, JOINED = 1, OUT = 2, MSG = 3, IN = 4, FULL = 5, PLAYOUT = 6;
    const byte TO_OWNER = 0, TO_OTHER = 1;

    class Player
    {
        public NetworkStream Stream;
        public int Id;
        public Room Room;
    }

    class Room
    {
        public int Id;
        public int Size;
        public bool Full;
        public int OwnerId;
        public List<Player> Players = new List<Player>();
    }

    readonly object _lock = new object();
    readonly List<Room> _rooms = new List<Room>();
    int _lastPlayId, _lastRoomId;
    TcpListener _listener;

    public void Start(string host, int port)
    {
        _listener = new TcpListener(IPAddress.Parse(host), port);
        _listener.Start();
        Console.WriteLine("relay: listening on " + host + ":" + port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    void Serve(TcpClient client)
    {
        Player p = new Player { Stream = client.GetStream() };
        try
        {
            BinaryReader r = new BinaryReader(p.Stream);
            while (true)
            {
                byte[] frame = r.ReadBytes(r.ReadInt32());
                lock (_lock)
                {
                    Handle(p, frame);
                }
            }
        }
        catch (Exception)
        {
        }
        lock (_lock)
        {
            Leave(p);
        }
        client.Close();
    }

    void Handle(Player p, byte[] frame)
    {
        BinaryReader r = new BinaryReader(new MemoryStream(frame));
        byte kind = r.ReadByte();
        if (kind == JOIN)
        {
            Leave(p);
            int size = r.ReadInt32();
            Room room = _rooms.Find(x => !x.Full && x.Size == size);
            if (room == null)
            {
                room = new Room { Id = ++_lastRoomId, Size = size };
                _rooms.Add(room);
            }
            p.Id = ++_lastPlayId;
            p.Room = room;
            if (room.Players.Count == 0)
            {
                room.OwnerId = p.Id;
            }
            Send(p, JOINED, p.Id, room.Id, room.OwnerId);
            foreach (Player o in room.Players)
            {
                Send(p, IN, o.Id);
                Send(o, IN, p.Id);
            }
            room.Players.Add(p);
            Console.WriteLine("relay: player " + p.Id + " in room " + room.Id + " (" + room.Players.Count + "/" + size + ")");
            if (room.Players.Count >= size)
            {
                room.Full = true;
                foreach (Player o in room.Players)
                {
                    Send(o, FULL);
                }
            }
        }
        else if (kind == OUT)
        {
            Leave(p);
        }
        else if (kind == MSG && p.Room != null)
        {
            byte target = r.ReadByte();
            foreach (Player o in p.Room.Players)
            {
                if (target == TO_OWNER ? o.Id == p.Room.OwnerId : target != TO_OTHER || o != p)
                {
                    Write(o, frame);
                }
            }
        }
    }

    void Leave(Player p)
    {
        Room room = p.Room;
        if (room == null)
        {
            return;
        }
        p.Room = null;
        room.Players.Remove(p);
        Console.WriteLine("relay: player " + p.Id + " left room " + room.Id);
        foreach (Player o in room.Players)
        {
            Send(o, PLAYOUT, p.Id);
        }
        if (room.Players.Count == 0)
        {
            _rooms.Remove(room);
        }
    }

    void Send(Player p, byte kind, params int[] values)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(kind);
        foreach (int v in values)
        {
            w.Write(v);
        }
        Write(p, ms.ToArray());
    }

    static void Write(Player p, byte[] frame)
    {
        byte[] buf = new byte[frame.Length + 4];
        BitConverter.TryWriteBytes(new Span<byte>(buf, 0, 4), frame.Length);
        frame.CopyTo(buf, 4);
        try
        {
            p.Stream.Write(buf, 0, buf.Length);
        }
        catch (Exception)
        {
            // its reading thread sees the dropped connection and takes it out
        }
    }
}
