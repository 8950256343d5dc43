using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Com.CyviBex.Protocol {
    /// <summary>
    /// Empty message type with no fields or members.
    /// </summary>
    public class WSPingReq {
    } // end of class WSPingReq
} // end of namespace Com.CyviBex.Protocol
