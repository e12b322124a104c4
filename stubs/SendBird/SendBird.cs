// Stand-in for the SendBird chat SDK (client API) over a chat server (SendBirdServer) kept in a folder: no network.
// A message sent to a channel reaches every connected handler of that channel, the sender's included, in order, in
// every process that uses the same folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using SendBird.Model;

namespace SendBird.Model
{
    public class Channel
    {
        public string url { get; set; }
        public string name { get; set; }
    }

    public class Sender
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class MessageModel { }

    public class Message : MessageModel
    {
        public Sender sender { get; set; }
        public string message { get; set; }
        public string GetSenderId() => sender?.id;
    }

    public class BroadcastMessage : MessageModel { public string message { get; set; } }

    public class SystemMessage : MessageModel { public string message { get; set; } }
}

namespace SendBird
{
    public class OnConnectEventArgs : EventArgs { public Channel Channel { get; set; } }
    public class OnErrorEventArgs : EventArgs { public Exception Exception { get; set; } }
    public class ChannelEventArgs : EventArgs { public Channel Channel { get; set; } }
    public class MessageModelEventArgs : EventArgs { public MessageModel Message { get; set; } }
    public class MessageDeliveryEventArgs : EventArgs { }
    public class AllDataReceivedEventArgs : EventArgs { }

    public class SendBirdEventHandler
    {
        public EventHandler<OnConnectEventArgs> OnConnect;
        public EventHandler<OnErrorEventArgs> OnError;
        public EventHandler<ChannelEventArgs> OnChannelLeft;
        public EventHandler<MessageModelEventArgs> OnMessageReceived;
        public EventHandler<MessageModelEventArgs> OnBroadcastMessageReceived;
        public EventHandler<MessageModelEventArgs> OnSystemMessageReceived;
        public EventHandler<AllDataReceivedEventArgs> OnAllDataReceived;
        public EventHandler<MessageDeliveryEventArgs> OnMessageDelivery;
    }

    // The chat server: each channel (made on first use, named after its url) is a file of its messages, one JSON line each,
    // in the folder named by the setting SENDBIRD_DATA (environment), else <Application.persistentDataPath>/sendbird.
    // A connected handler gets the lines written after it entered, on each send here and each frame.
    public static class SendBirdServer
    {
        static readonly Dictionary<SendBirdEventHandler, (string file, int read)> members = new Dictionary<SendBirdEventHandler, (string, int)>();
        static Poller poller;

        class Poller : UnityEngine.MonoBehaviour { void Update() { Poll(); } }

        static string File_(string url)
        {
            string folder = Environment.GetEnvironmentVariable("SENDBIRD_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(UnityEngine.Application.persistentDataPath, "sendbird");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Uri.EscapeDataString(url) + ".jsonl");
        }

        static string[] Lines(string f)
        {
            if (!File.Exists(f)) return new string[0];
            using (var r = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                return r.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Here a channel's name is always its url, whereas channels on the real service carry a
        /// name of their own.
        /// </summary>
        public static Channel GetChannel(string url) { return new Channel { url = url, name = url }; }

        internal static void Enter(string url, SendBirdEventHandler h)
        {
            string f = File_(url);
            members[h] = (f, Lines(f).Length);
            if (!poller) poller = new UnityEngine.GameObject("SendBird").AddComponent<Poller>();
        }
        internal static void Leave(string url, SendBirdEventHandler h) { members.Remove(h); }
        // A new run (EngineLoop.Reset) starts with no connected handler.
        internal static void Reset() { members.Clear(); }

        // Writes a user, broadcast or system message to the channel, then delivers what is new.
        public static void Deliver(string url, MessageModel m)
        {
            var line = new JsonObject { ["kind"] = m.GetType().Name, ["message"] = (m as Message)?.message ?? (m as BroadcastMessage)?.message ?? (m as SystemMessage)?.message };
            if (m is Message u) { line["id"] = u.sender?.id; line["name"] = u.sender?.name; }
            File.AppendAllText(File_(url), line.ToJsonString() + "\n");
            Poll();
        }

        static void Poll()
        {
            foreach (var h in members.Keys.ToList())
            {
                if (!members.TryGetValue(h, out var at)) continue;
                string[] lines = Lines(at.file);
                for (int i = at.read; i < lines.Length && members.ContainsKey(h); i++)
                {
                    members[h] = (at.file, i + 1);
                    var n = JsonNode.Parse(lines[i]);
                    string kind = (string)n["kind"], text = (string)n["message"];
                    MessageModel m = kind == "BroadcastMessage" ? new BroadcastMessage { message = text } : kind == "SystemMessage" ? new SystemMessage { message = text }
                        : new Message { sender = new Sender { id = (string)n["id"], name = (string)n["name"] }, message = text };
                    var ev = m is BroadcastMessage ? h.OnBroadcastMessageReceived : m is SystemMessage ? h.OnSystemMessageReceived : h.OnMessageReceived;
                    ev?.Invoke(null, new MessageModelEventArgs { Message = m });
                }
            }
        }
    }

    // The client: one user, one channel, one connection at a time.
    public static class SendBirdSDK
    {
        static string appId, userId, userName, channelUrl;
        static SendBirdEventHandler handler, connectedHandler;
        static Channel connected;

        public static void Init(string appId) { SendBirdSDK.appId = appId; }
        public static void Login(string userId, string userName) { SendBirdSDK.userId = userId; SendBirdSDK.userName = userName; }
        public static void Join(string channelUrl) { SendBirdSDK.channelUrl = channelUrl; }
        public static void SetEventHandler(SendBirdEventHandler eventHandler) { handler = eventHandler; }

        public static void Connect()
        {
            Disconnect();
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(userId)) { Error("Not logged in"); return; }
            if (string.IsNullOrEmpty(channelUrl)) { Error("No channel joined"); return; }
            connected = SendBirdServer.GetChannel(channelUrl);
            connectedHandler = handler;
            if (handler != null) SendBirdServer.Enter(channelUrl, handler);
            // OnConnect runs inside this call, before Connect returns; with the real SDK, the
            // connection is reported later from the network.
            handler?.OnConnect?.Invoke(null, new OnConnectEventArgs { Channel = connected });
        }

        public static void Disconnect()
        {
            if (connected == null) return;
            if (connectedHandler != null) SendBirdServer.Leave(connected.url, connectedHandler);
            connected = null;
            connectedHandler = null;
        }

        public static void SendMessage(string message)
        {
            if (connected == null) { Error("Not connected"); return; }
            // Connected handlers receive the message inside this call, before OnMessageDelivery
            // below; with the real SDK, both events come back later from the server.
            SendBirdServer.Deliver(connected.url, new Message { sender = new Sender { id = userId, name = userName }, message = message });
            handler?.OnMessageDelivery?.Invoke(null, new MessageDeliveryEventArgs());
        }

        static void Error(string text)
        {
            Exception ex;
            try { throw new InvalidOperationException("SendBird: " + text); } catch (Exception e) { ex = e; }
            handler?.OnError?.Invoke(null, new OnErrorEventArgs { Exception = ex });
        }
    }
}
