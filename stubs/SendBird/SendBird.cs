// Stand-in for the SendBird chat SDK (client API) over an in-process chat server (SendBirdServer): no network.
// A message sent to a channel reaches every connected handler of that channel, the sender's included, in order.
using System;
using System.Collections.Generic;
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
    public class MessageDeliveryEventArgs : EventArgs { public bool Sent { get; set; } }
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

    // The chat server: channels (created on first use, named after their url) and their connected handlers.
    public static class SendBirdServer
    {
        static readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
        static readonly Dictionary<string, List<SendBirdEventHandler>> members = new Dictionary<string, List<SendBirdEventHandler>>();

        public static Channel GetChannel(string url)
        {
            lock (channels)
            {
                if (!channels.TryGetValue(url, out var c)) { channels[url] = c = new Channel { url = url, name = url }; members[url] = new List<SendBirdEventHandler>(); }
                return c;
            }
        }
        internal static void Enter(string url, SendBirdEventHandler h) { GetChannel(url); lock (channels) members[url].Add(h); }
        internal static void Leave(string url, SendBirdEventHandler h) { lock (channels) if (members.TryGetValue(url, out var l)) l.Remove(h); }

        // Delivers a user, broadcast or system message to every handler connected to the channel.
        public static void Deliver(string url, MessageModel m)
        {
            SendBirdEventHandler[] hs;
            GetChannel(url);
            lock (channels) hs = members[url].ToArray();
            var e = new MessageModelEventArgs { Message = m };
            foreach (var h in hs)
            {
                var ev = m is BroadcastMessage ? h.OnBroadcastMessageReceived : m is SystemMessage ? h.OnSystemMessageReceived : h.OnMessageReceived;
                ev?.Invoke(null, e);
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
            SendBirdServer.Deliver(connected.url, new Message { sender = new Sender { id = userId, name = userName }, message = message });
            handler?.OnMessageDelivery?.Invoke(null, new MessageDeliveryEventArgs { Sent = true });
        }

        static void Error(string text)
        {
            Exception ex;
            try { throw new InvalidOperationException("SendBird: " + text); } catch (Exception e) { ex = e; }
            handler?.OnError?.Invoke(null, new OnErrorEventArgs { Exception = ex });
        }
    }
}
