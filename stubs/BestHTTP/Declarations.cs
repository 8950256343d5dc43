// Stand-in for the BestHTTP types that src names without using them (namespaces it imports, IWebSocket's WebSocket, XLua DelegateBridge's typeof list): plain declarations.
using System;
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    public static class Extensions
    {
    }
}

namespace BestHTTP.Forms
{
    public class HTTPFieldData
    {
    }
}

namespace BestHTTP.Futures
{
    public delegate void FutureErrorCallback(Exception error);
}

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// BestHTTP's WebSocket is built from a URI and is opened, sent to and closed through its own
    /// members; this empty class has none, so it can only be named as a type or in the delegates
    /// below.
    /// </summary>
    public class WebSocket
    {
    }

    public class WebSocketResponse
    {
    }

    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);

    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, Frames.WebSocketFrameReader frame);
}

namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrameReader
    {
    }
}

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(object socket, object packet, params object[] args);

    public delegate void SocketIOAckCallback(object socket, object packet, params object[] args);
}

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Unlike BestHTTP, where this enum lists the event source's connection states, it has no
    /// members here, so only its default value 0 can occur.
    /// </summary>
    public enum States
    {
    }

    public class EventSource
    {
    }

    public class EventSourceResponse
    {
    }

    public class Message
    {
    }

    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    public delegate bool OnRetryDelegate(EventSource eventSource);

    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
}

namespace BestHTTP.SignalR
{
    public enum ConnectionStates
    {
    }

    public class Connection
    {
    }

    public class NegotiationData
    {
    }

    public delegate void OnConnectedDelegate(Connection connection);

    public delegate void OnClosedDelegate(Connection connection);

    public delegate void OnErrorDelegate(Connection connection, string error);

    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, int type);
}

namespace BestHTTP.SignalR.Transports
{
    public enum TransportStates
    {
    }

    public class TransportBase
    {
    }

    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub
    {
    }

    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    public delegate void OnMethodCallCallbackDelegate(Hub hub, object message);

    public delegate void OnMethodResultDelegate(Hub hub, object originalMessage, object result);

    public delegate void OnMethodFailedDelegate(Hub hub, object originalMessage, object error);

    public delegate void OnMethodProgressDelegate(Hub hub, object originialMessage, object progress);
}

namespace BestHTTP.SignalR.Authentication
{
    public interface IAuthenticationProvider
    {
    }

    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}

namespace BestHTTP.SignalRCore
{
    public enum TransportStates
    {
    }

    public class HubConnection
    {
    }

    public interface IAuthenticationProvider
    {
    }

    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}

namespace BestHTTP.SignalRCore.Messages
{
    /// <summary>
    /// In BestHTTP this struct holds the message's fields; here it is empty.
    /// </summary>
    public struct Message
    {
    }
}
