using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Com.CyviBex.Protocol {
    /// <summary>
    /// Empty message type with no fields or members.
    /// </summary>
    public class WSPongRes {
    } // end of class WSPongRes
} // end of namespace Com.CyviBex.Protocol
