/*
 * Builds one protobuf file descriptor from embedded serialized bytes and defines FrameEvent, a
 * message that holds a list of FrameMsg entries. MyReflection's static constructor decodes the
 * Base64 text and registers two things against that descriptor: the ConnectType and ChangeType
 * enums, and each message's CLR type, parser and property names. FrameEvent finds its own
 * descriptor by position, as MyReflection.Descriptor.MessageTypes[0], so that index must stay in
 * step with FrameEvent's place in the registration list. Serializing writes each FrameMsg under
 * tag 10 and then any fields kept from parsing that this type does not recognize. Parsing appends
 * entries, so data merged from several inputs accumulates.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

/// <summary>
/// Owns the shared descriptor that every message type here reads its reflection metadata from. Each
/// type gets its metadata through an index into MessageTypes.
/// </summary>
public static class MyReflection {
  #region Descriptor
  /// <summary>
  /// The static constructor runs before the first read of this property, so callers never see the
  /// field before it is assigned. If the constructor throws, every later access fails with a type
  /// initialization error.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once per application domain. Decoding and registration happen together here, so a
  /// message's descriptor lookup is the first thing that pays this cost.
  /// </summary>
  static MyReflection() {
    // The string pieces are joined and then Base64-decoded into the serialized descriptor bytes.
    // The names registered below must match the fields and messages those bytes define, or
    // building the descriptor fails.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
            "CghteS5wcm90byIpCgpGcmFtZUV2ZW50EhsKCGZyYW1lTXNnGAEgAygLMgku",
            "RnJhbWVNc2ciWQoIRnJhbWVNc2cSDwoHaW5kZXhJZBgBIAIoBRIfCgphY3Rp",
            "b25JbmZvGAIgASgLMgsuQWN0aW9uSW5mbxIbCghtb3ZlSW5mbxgDIAEoCzIJ",
            "Lk1vdmVJbmZvIqABCghSb29tSW5mbxIKCgJpZBgBIAIoBRIMCgR0eXBlGAIg",
            "ASgFEg4KBnN0YXR1cxgDIAEoBRIbCgpwbGF5ZXJMaXN0GAQgAygLMgcuUGxh",
            "eWVyEhMKC2NvdW50RG93bk1zGAUgASgFEhQKDGV4cGVjdFRpbWVNcxgGIAEo",
            "BRIQCghtYXhDb3VudBgHIAEoBRIQCghtaW5Db3VudBgIIAEoBSKZAgoGUGxh",
            "eWVyEg4KBnVzZXJJZBgBIAIoBRIQCghuaWNrTmFtZRgCIAEoCRIOCgZzdGF0",
            "dXMYAyABKAUSDwoHaGVhZFVybBgEIAEoCRIOCgZnZW5kZXIYBSABKAUSHwoK",
            "YWN0aW9uSW5mbxgGIAEoCzILLkFjdGlvbkluZm8SGwoIbW92ZUluZm8YByAB",
            "KAsyCS5Nb3ZlSW5mbxIPCgdpbmRleElkGAggASgFEh4KBHJvbGUYCSABKA4y",
            "EC5QbGF5ZXIuUm9sZVR5cGUSHQoJYmlydGhJbmZvGAogASgLMgouQmlydGhJ",
            "bmZvIi4KCFJvbGVUeXBlEgkKBVJlYWR5EAASCgoGTm9ybWFsEAESCwoHTW9u",
            "c3RlchACIkYKCUJpcnRoSW5mbxIQCghwb3NpdGlvbhgBIAMoBRIQCghyb3Rh",
            "dGlvbhgCIAMoBRIVCg1tb2RlbFJvdGF0aW9uGAMgAygFIlMKCE1vdmVJbmZv",
            "EhEKCWRpcmVjdGlvbhgBIAMoBRIZChFqb3lzdGlja0RpcmVjdGlvbhgCIAMo",
            "BRIZChF0b3VjaFBhZERpcmVjdGlvbhgDIAMoBSLnAgoKQWN0aW9uSW5mbxIq",
            "CgphY3Rpb25UeXBlGAEgASgOMhYuQWN0aW9uSW5mby5BY3Rpb25UeXBlIqwC",
            "CgpBY3Rpb25UeXBlEggKBElkbGUQABIKCgZBdHRhY2sQARINCglSZWFkeUlk",
            "bGUQAhINCglSZWFkeUxlZnQQAxIOCgpSZWFkeVJpZ2h0EAQSCwoHUmVhZHlV",
            "cBAFEg0KCVJlYWR5RG93bhAGEgcKA1J1bhAHEggKBFRoYXcQCBIMCghJY2Vi",
            "b3VuZBAJEgwKCFVuZnJlZXplEAoSEQoNU2hhcGVzaGlmdGluZxALEhAKDEh1",
            "Z1dvbWFuQmVhchAMEg4KCkh1Z01hbkJlYXIQDRIVChFIdWdXb21hbkluaXRp",
            "YXRvchAOEhMKD0h1Z01hbkluaXRpYXRvchAPEg0KCUh1Z0ZpbmlzaBAQEg8K",
            "C0h1Z0ZhaWxJZGxlEBESDgoKSHVnRmFpbFJ1bhASIp8BCg9TaWduaWZpY2Fu",
            "dEluZm8SDwoHdXNlcnNJZBgBIAIoAxI4CglldmVudFR5cGUYAiACKA4yJS5T",
            "aWduaWZpY2FudEluZm8uU2lnbmlmaWNhbnRFdmVudFR5cGUSEgoKdGFyZ2V0",
            "TGlzdBgDIAMoAyItChRTaWduaWZpY2FudEV2ZW50VHlwZRILCgdBZGRHb2xk",
            "EAASCAoES2lsbBABIigKCEVycm9yVGlwEgwKBGNvZGUYASACKAUSDgoGcmVh",
            "c29uGAIgASgJIhgKCEpjbkJ5dGVzEgwKBGRhdGEYASABKAwiGAoISmNuSW50",
            "NjQSDAoEZGF0YRgBIAEoAyIZCglKY25TdHJpbmcSDAoEZGF0YRgBIAEoCSIY",
            "CghKY25JbnQzMhIMCgRkYXRhGAEgASgFIn0KD01vZGVsUGxheWVySW5mbxIO",
            "CgZ1c2VySWQYASACKAUSHwoKYWN0aW9uSW5mbxgCIAEoCzILLkFjdGlvbklu",
            "Zm8SEAoIcG9zaXRpb24YAyADKAUSEAoIcm90YXRpb24YBCADKAUSFQoNbW9k",
            "ZWxSb3RhdGlvbhgFIAMoBSIuCg9Kb2luUm9vbVJlcXVlc3QSDgoGcm9vbUlk",
            "GAEgAigDEgsKA2dpZBgCIAIoBSI5ChdTeW5jUGxheWVyQ29ubmVjdFN0YXR1",
            "cxIOCgZ1c2VySWQYASACKAUSDgoGc3RhdHVzGAIgAigFIlgKB0Nvbm5lY3QS",
            "DQoFdG9rZW4YASACKAkSDgoGcm9vbUlkGAIgASgDEgsKA2dpZBgDIAEoBRIh",
            "Cgtjb25uZWN0VHlwZRgEIAEoDjIMLkNvbm5lY3RUeXBlIlEKCEdhbWVPdmVy",
            "EiAKBndpbm5lchgBIAEoDjIQLlBsYXllci5Sb2xlVHlwZRIjCgpwbGF5ZXJM",
            "aXN0GAIgAygLMg8uR2FtZW92ZXJQbGF5ZXIikgEKDkdhbWVvdmVyUGxheWVy",
            "Eg4KBnVzZXJJZBgBIAIoBRINCgVzY29yZRgCIAEoBRIOCgZyZXdhcmQYAyAB",
            "KAUSEAoIbmlja05hbWUYBCABKAkSDwoHaGVhZFVybBgFIAEoCRIOCgZnZW5k",
            "ZXIYBiABKAUSHgoEcm9sZRgHIAEoDjIQLlBsYXllci5Sb2xlVHlwZSJtCg1B",
            "SVJ1bmF3YXlSb29tEgoKAmlkGAEgAigFEg4KBnN0YXR1cxgCIAEoBRIhCgdw",
            "bGF5ZXJzGAMgAygLMhAuQUlSdW5hd2F5UGxheWVyEh0KBWNvaW5zGAQgAygL",
            "Mg4uQUlSdW5hd2F5Q29pbiI9Cg1BSVJ1bmF3YXlDb2luEgoKAmlkGAEgAigF",
            "Eg4KBmFtb3VudBgCIAIoBRIQCghwb3NpdGlvbhgDIAMoBSKiAQoPQUlSdW5h",
            "d2F5UGxheWVyEg4KBnVzZXJJZBgBIAIoBRIPCgdpbmRleElkGAIgASgFEg4K",
            "BnN0YXR1cxgDIAEoBRInCgRyb2xlGAQgASgOMhkuQUlSdW5hd2F5UGxheWVy",
            "LlJvbGVUeXBlEhAKCHBvc2l0aW9uGAUgAygFIiMKCFJvbGVUeXBlEgoKBk5v",
            "cm1hbBABEgsKB01vbnN0ZXIQAiJRCghGcmFtZUxvZxIhCgtmcmFtZUhlYWRl",
            "chgBIAIoCzIMLkZyYW1lSGVhZGVyEiIKDHBlckZyYW1lTG9ncxgCIAMoCzIM",
            "LlBlckZyYW1lTG9nIrsBCgtQZXJGcmFtZUxvZxIRCgl0aW1lc3RhbXAYASAC",
            "KAMSEgoKZnJhbWVJbmRleBgCIAIoBRIWCg5fZnJhbWVJbnRlcnZhbBgDIAIo",
            "AhInChJwbGF5ZXJMb2NhdGlvbkxpc3QYBCADKAsyCy5QbGF5ZXJJbmZvEiMK",
            "DmNoYW5nZUluZm9MaXN0GAUgAygLMgsuQ2hhbmdlSW5mbxIfCgptZW1vcnlJ",
            "bmZvGAYgASgLMgsuTWVtb3J5SW5mbyJTCgpNZW1vcnlJbmZvEhYKDnJlc2Vy",
            "dmVkTWVtb3J5GAEgAigDEhcKD2FsbG9jYXRlZE1lbW9yeRgCIAEoAxIUCgx1",
            "bnVzZWRNZW1vcnkYAyABKAMiqgEKC0ZyYW1lSGVhZGVyEg4KBnJvb21JZBgB",
            "IAIoBRIRCglyb29tSW5kZXgYAiABKAUSDQoFbWFwSWQYAyABKAUSEAoIbXlV",
            "c2VySWQYBCABKAUSEgoKZGV2aWNlSW5mbxgFIAEoCRIcCglnb2xkSW5mb3MY",
            "BiADKAsyCS5Hb2xkSW5mbxIlCgtwbGF5ZXJJbmZvcxgHIAMoCzIQLkZyYW1l",
            "UGxheWVySW5mbyJSCgpQbGF5ZXJJbmZvEg4KBnVzZXJJZBgBIAIoBRIQCghy",
            "b2xlVHlwZRgCIAEoBRIQCghwb3NpdGlvbhgDIAMoAhIQCghyb3RhdGlvbhgE",
            "IAMoAiKuAQoKQ2hhbmdlSW5mbxIfCgpjaGFuZ2VUeXBlGAEgAigOMgsuQ2hh",
            "bmdlVHlwZRIOCgZ1c2VySWQYAiABKAUSEAoIcG9zaXRpb24YAyADKAISEAoI",
            "cm90YXRpb24YBCADKAISCgoCaWQYBiABKAUSDgoGYW1vdW50GAcgASgFEhUK",
            "DW1vdmVEaXJlY3Rpb24YCCADKAISGAoQcmVjZWl2ZURpcmVjdGlvbhgJIAMo",
            "BSJKCghHb2xkSW5mbxIKCgJpZBgBIAEoBRIOCgZhbW91bnQYAiABKAUSEAoI",
            "cG9zaXRpb24YAyADKAISEAoIcm90YXRpb24YBCADKAIiUwoPRnJhbWVQbGF5",
            "ZXJJbmZvEg4KBnVzZXJJZBgBIAEoBRIXCg9wbGF5ZXJQb3NpdGlvbnMYAiAD",
            "KAISFwoPcGxheWVyUm90YXRpb25zGAMgAygCKh0KC0Nvbm5lY3RUeXBlEgYK",
            "AkMxEAASBgoCQzIQASpQCgpDaGFuZ2VUeXBlEggKBE1PVkUQARIKCgZBVFRB",
            "Q0sQAhIPCgtCRV9BVFRBQ0tFRBADEgwKCEFERF9DT0lOEAQSDQoJUElDS19D",
            "T0lOEAU="));
    // The empty array means the descriptor depends on no other files. The nested
    // GeneratedClrTypeInfo list is paired with the message types by position, which is why
    // FrameEvent comes first and uses MessageTypes[0]. Player, ActionInfo, SignificantInfo and
    // AIRunawayPlayer also pass their nested enum types so those enums resolve under their parent
    // message.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ConnectType), typeof(global::ChangeType), }, null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::FrameEvent), global::FrameEvent.Parser, new[]{ "FrameMsg" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::FrameMsg), global::FrameMsg.Parser, new[]{ "IndexId", "ActionInfo", "MoveInfo" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RoomInfo), global::RoomInfo.Parser, new[]{ "Id", "Type", "Status", "PlayerList", "CountDownMs", "ExpectTimeMs", "MaxCount", "MinCount" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Player), global::Player.Parser, new[]{ "UserId", "NickName", "Status", "HeadUrl", "Gender", "ActionInfo", "MoveInfo", "IndexId", "Role", "BirthInfo" }, null, new[]{ typeof(global::Player.Types.RoleType) }, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::BirthInfo), global::BirthInfo.Parser, new[]{ "Position", "Rotation", "ModelRotation" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::MoveInfo), global::MoveInfo.Parser, new[]{ "Direction", "JoystickDirection", "TouchPadDirection" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ActionInfo), global::ActionInfo.Parser, new[]{ "ActionType" }, null, new[]{ typeof(global::ActionInfo.Types.ActionType) }, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SignificantInfo), global::SignificantInfo.Parser, new[]{ "UsersId", "EventType", "TargetList" }, null, new[]{ typeof(global::SignificantInfo.Types.SignificantEventType) }, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ErrorTip), global::ErrorTip.Parser, new[]{ "Code", "Reason" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::NorrovelBytes), global::NorrovelBytes.Parser, new[]{ "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::NorrovelInt64), global::NorrovelInt64.Parser, new[]{ "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::NorrovelString), global::NorrovelString.Parser, new[]{ "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::NorrovelInt32), global::NorrovelInt32.Parser, new[]{ "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ModelPlayerInfo), global::ModelPlayerInfo.Parser, new[]{ "UserId", "ActionInfo", "Position", "Rotation", "ModelRotation" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::JoinRoomRequest), global::JoinRoomRequest.Parser, new[]{ "RoomId", "Gid" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SyncPlayerConnectStatus), global::SyncPlayerConnectStatus.Parser, new[]{ "UserId", "Status" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Connect), global::Connect.Parser, new[]{ "Token", "RoomId", "Gid", "ConnectType" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GameOver), global::GameOver.Parser, new[]{ "Winner", "PlayerList" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GameoverPlayer), global::GameoverPlayer.Parser, new[]{ "UserId", "Score", "Reward", "NickName", "HeadUrl", "Gender", "Role" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AIRunawayRoom), global::AIRunawayRoom.Parser, new[]{ "Id", "Status", "Players", "Coins" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AIRunawayCoin), global::AIRunawayCoin.Parser, new[]{ "Id", "Amount", "Position" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AIRunawayPlayer), global::AIRunawayPlayer.Parser, new[]{ "UserId", "IndexId", "Status", "Role", "Position" }, null, new[]{ typeof(global::AIRunawayPlayer.Types.RoleType) }, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::FrameLog), global::FrameLog.Parser, new[]{ "FrameHeader", "PerFrameLogs" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::PerFrameLog), global::PerFrameLog.Parser, new[]{ "Timestamp", "FrameIndex", "FrameInterval", "PlayerLocationList", "ChangeInfoList", "MemoryInfo" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::MemoryInfo), global::MemoryInfo.Parser, new[]{ "ReservedMemory", "AllocatedMemory", "UnusedMemory" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::FrameHeader), global::FrameHeader.Parser, new[]{ "RoomId", "RoomIndex", "MapId", "MyUserId", "DeviceInfo", "GoldInfos", "PlayerInfos" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::PlayerInfo), global::PlayerInfo.Parser, new[]{ "UserId", "RoleType", "Position", "Rotation" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ChangeInfo), global::ChangeInfo.Parser, new[]{ "ChangeType", "UserId", "Position", "Rotation", "Id", "Amount", "MoveDirection", "ReceiveDirection" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GoldInfo), global::GoldInfo.Parser, new[]{ "Id", "Amount", "Position", "Rotation" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::FramePlayerInfo), global::FramePlayerInfo.Parser, new[]{ "UserId", "PlayerPositions", "PlayerRotations" }, null, null, null)
        }));
  }
  #endregion

}
#region Messages
/// <summary>
///帧数据
/// </summary>
public sealed class FrameEvent : pb::IMessage<FrameEvent> {
  /// <summary>
  /// The factory builds a new empty FrameEvent for every parse, so parsed messages never share
  /// state.
  /// </summary>
  private static readonly pb::MessageParser<FrameEvent> _parser = new pb::MessageParser<FrameEvent>(() => new FrameEvent());
  /// <summary>
  /// Stays null until parsing meets a tag this type does not handle, or until a copy or merge
  /// brings one in. Every use of it therefore checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FrameEvent> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Position 0 matches FrameEvent's first place in the type list registered in MyReflection.
    get { return global::MyReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FrameEvent() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FrameEvent(FrameEvent other) : this() {
    // RepeatedField.Clone also clones each FrameMsg element, so editing the copy's entries leaves
    // the source unchanged.
    frameMsg_ = other.frameMsg_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FrameEvent Clone() {
    // Uses the copy constructor, giving a deep copy of the list and the unknown fields.
    return new FrameEvent(this);
  }

  /// <summary>Field number for the "frameMsg" field.</summary>
  public const int FrameMsgFieldNumber = 1;
  /// <summary>
  /// Tag 10 comes from field number 1 shifted left by three bits, plus wire type 2 for
  /// length-delimited data: 1 × 8 + 2 = 10. The same value appears as the case label in the parsing
  /// loop.
  /// </summary>
  private static readonly pb::FieldCodec<global::FrameMsg> _repeated_frameMsg_codec
      = pb::FieldCodec.ForMessage(10, global::FrameMsg.Parser);
  /// <summary>
  /// The field is readonly and starts empty, so it is never null. The property hands out this live
  /// list, so callers add or remove entries on it directly instead of assigning a new one.
  /// </summary>
  private readonly pbc::RepeatedField<global::FrameMsg> frameMsg_ = new pbc::RepeatedField<global::FrameMsg>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::FrameMsg> FrameMsg {
    get { return frameMsg_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // A cast that fails gives null, which the typed overload turns into false. Any object that is
    // not a FrameEvent is therefore never equal.
    return Equals(other as FrameEvent);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FrameEvent other) {
    // A null argument is never equal, even though a default-constructed FrameEvent has an empty
    // list.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // The same instance is equal at once, without comparing the lists.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField equality compares the lists element by element in order. Two messages holding
    // the same FrameMsg entries in a different order count as unequal.
    if(!frameMsg_.Equals(other.frameMsg_)) return false;
    // The static object.Equals treats two null unknown-field sets as equal. Otherwise it defers to
    // the set's own comparison, so a message that kept unrecognized data differs from one that did
    // not.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and mixes in the list's hash with XOR. The unknown fields are included only when
    // present, which matches how Equals treats them, so equal messages always produce equal
    // hashes.
    int hash = 1;
    hash ^= frameMsg_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces JSON text for logs and debugging, not output meant to be parsed back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each FrameMsg is written as its own length-prefixed record under tag 10. Unknown fields are
    // written afterwards, so data this type did not recognize survives a parse-and-write round
    // trip.
    frameMsg_.WriteTo(output, _repeated_frameMsg_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // This must match exactly the number of bytes WriteTo emits, because callers use it to size
    // buffers and length prefixes.
    int size = 0;
    // An empty list adds nothing, so a FrameEvent with no entries and no unknown fields has size 0
    // and serializes to zero bytes.
    size += frameMsg_.CalculateSize(_repeated_frameMsg_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FrameEvent other) {
    // Merging null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Appends instead of replacing: merging a message with 3 entries into one with 2 leaves 5
    // entries, in the order target then source.
    frameMsg_.Add(other.frameMsg_);
    // Combines both unknown-field sets. This keeps unrecognized data from both sides.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop. Fields can arrive in any order and may repeat.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 10 is kept rather than dropped, including field 1 sent with a
          // different wire type such as tag 8. WriteTo later re-emits these bytes.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Each FrameMsg read under tag 10 is added to the existing list. Parsing into a message
          // that already has entries extends that list rather than clearing it.
          frameMsg_.AddEntriesFrom(input, _repeated_frameMsg_codec);
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
