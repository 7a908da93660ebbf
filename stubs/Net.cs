// Stand-in for Microsoft.Xna.Framework.Net (Xbox LIVE sessions), which MonoGame does not have. Only what
// Highscores2.Network calls. A session lives inside this process: its local gamers are the signed-in
// gamers; another console is played by a test (AddRemoteGamer, NetworkGamer.Send and Received, End).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        PlayerMatch,
    }

    public enum SendDataOptions
    {
        ReliableInOrder,
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public NetworkGamer Gamer { get; internal set; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public NetworkGamer Gamer { get; internal set; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    public class NetworkSession : IDisposable
    {
        private readonly List<LocalNetworkGamer> m_localGamers = new List<LocalNetworkGamer>();
        private readonly List<NetworkGamer> m_remoteGamers = new List<NetworkGamer>();
        // Events wait for the next Update, as on the console.
        private readonly List<Action> m_pendingEvents = new List<Action>();

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        public ReadOnlyCollection<LocalNetworkGamer> LocalGamers
        {
            get { return m_localGamers.AsReadOnly(); }
        }

        public ReadOnlyCollection<NetworkGamer> RemoteGamers
        {
            get { return m_remoteGamers.AsReadOnly(); }
        }

        public NetworkGamer Host { get; private set; }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Opens a session whose local gamers are the signed-in gamers; throws when nobody is signed in.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType a_type, int a_maxLocalGamers, int a_maxGamers)
        {
            NetworkSession session = new NetworkSession();
            foreach (SignedInGamer signedIn in SignedInGamer.SignedInGamers)
            {
                if (session.m_localGamers.Count < a_maxLocalGamers)
                {
                    LocalNetworkGamer gamer = new LocalNetworkGamer(session, signedIn);
                    session.m_localGamers.Add(gamer);
                    session.QueueJoined(gamer);
                }
            }
            if (session.m_localGamers.Count == 0)
                throw new GamerPrivilegeException();
            session.Host = session.m_localGamers[0];
            return session;
        }

        /// <summary>
        /// Raises the events that happened since the last call.
        /// </summary>
        public void Update()
        {
            if (IsDisposed)
                throw new ObjectDisposedException("NetworkSession");
            List<Action> events = new List<Action>(m_pendingEvents);
            m_pendingEvents.Clear();
            foreach (Action raise in events)
                raise();
        }

        public void Dispose()
        {
            IsDisposed = true;
        }

        /// <summary>
        /// For tests: another console's gamer joins.
        /// </summary>
        internal NetworkGamer AddRemoteGamer(string a_gamertag)
        {
            NetworkGamer gamer = new NetworkGamer(this, a_gamertag);
            m_remoteGamers.Add(gamer);
            QueueJoined(gamer);
            return gamer;
        }

        /// <summary>
        /// For tests: a gamer leaves.
        /// </summary>
        internal void RemoveRemoteGamer(NetworkGamer a_gamer)
        {
            m_remoteGamers.Remove(a_gamer);
            m_pendingEvents.Add(() => { if (GamerLeft != null) GamerLeft(this, new GamerLeftEventArgs() { Gamer = a_gamer }); });
        }

        /// <summary>
        /// For tests: the session is lost.
        /// </summary>
        internal void End()
        {
            m_pendingEvents.Add(() => { if (SessionEnded != null) SessionEnded(this, new NetworkSessionEndedEventArgs()); });
        }

        private void QueueJoined(NetworkGamer a_gamer)
        {
            m_pendingEvents.Add(() => { if (GamerJoined != null) GamerJoined(this, new GamerJoinedEventArgs() { Gamer = a_gamer }); });
        }

        internal void Deliver(NetworkGamer a_sender, byte[] a_data)
        {
            List<NetworkGamer> all = new List<NetworkGamer>(m_localGamers);
            all.AddRange(m_remoteGamers);
            foreach (NetworkGamer gamer in all)
            {
                if (gamer != a_sender)
                {
                    LocalNetworkGamer local = gamer as LocalNetworkGamer;
                    if (local != null)
                        local.m_inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(a_sender, a_data));
                    else
                        gamer.Received.Add(a_data);
                }
            }
        }
    }

    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(NetworkSession a_session, string a_gamertag)
        {
            Session = a_session;
            Gamertag = a_gamertag;
        }

        public NetworkSession Session { get; private set; }

        public bool IsLocal
        {
            get { return this is LocalNetworkGamer; }
        }

        /// <summary>
        /// For tests: the packets this remote gamer received.
        /// </summary>
        internal List<byte[]> Received = new List<byte[]>();

        /// <summary>
        /// For tests: this remote gamer sends a packet to every local gamer.
        /// </summary>
        internal void Send(byte[] a_data)
        {
            Session.Deliver(this, a_data);
        }
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        internal readonly Queue<KeyValuePair<NetworkGamer, byte[]>> m_inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession a_session, SignedInGamer a_signedInGamer)
            : base(a_session, a_signedInGamer.Gamertag)
        {
        }

        public bool IsDataAvailable
        {
            get { return m_inbox.Count > 0; }
        }

        /// <summary>
        /// Sends what the writer holds to every other gamer, then empties the writer.
        /// </summary>
        public void SendData(PacketWriter a_data, SendDataOptions a_options)
        {
            Session.Deliver(this, a_data.TakeData());
        }

        /// <summary>
        /// Fills the reader with the next packet; returns its length in bytes.
        /// </summary>
        public int ReceiveData(PacketReader a_data, out NetworkGamer a_sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = m_inbox.Dequeue();
            a_sender = packet.Key;
            a_data.SetData(packet.Value);
            return packet.Value.Length;
        }
    }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        internal byte[] TakeData()
        {
            Flush();
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        internal void SetData(byte[] a_data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(a_data, 0, a_data.Length);
            stream.Position = 0;
        }
    }
}
