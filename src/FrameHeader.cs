/*
 * Represents one battle-data header message for Google Protobuf: four optional integers, an
 * optional device string, and two repeated lists of gold entries and per-player entries. Presence
 * of the integers is kept as bits in _hasBits0, and presence of the string is kept by whether
 * deviceInfo_ is null. WriteTo and CalculateSize both skip absent fields and must stay in step
 * with each other. MergeFrom(CodedInputStream) fills the same fields back from the wire tags that
 * WriteTo emits. Unrecognized tags are kept in _unknownFields so they are written out again.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///战斗数据头（战斗数据相当于玩家位置信息）
/// 每一个时刻，都有一批玩家的数据，比中第一个数据是FrameHeader，后面的是具体的玩家数据（即PlayerInfo）。
///每完成一次战斗，服务端会保存 FrameHeader及每个玩家位置数据，也会保存所有的时戳数据，用于回放战斗。
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class FrameHeader : pb::IMessage<FrameHeader>
{
  /// <summary>
  /// The parser's factory builds a fresh empty FrameHeader for each parse, which is then filled by
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<FrameHeader> _parser = new pb::MessageParser<FrameHeader>(() => new FrameHeader());
  /// <summary>
  /// Stays null until an unrecognized tag is read or merged in; WriteTo appends whatever it holds,
  /// so unknown data survives a read-then-write round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Presence mask: bit 1 is RoomId, 2 RoomIndex, 4 MapId, 8 MyUserId; e.g. setting RoomId and
  /// MapId gives 1|4 = 5, and ClearRoomId then leaves 4.
  /// </summary>
  private int _hasBits0;
#region 属性
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FrameHeader> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index into the shared reflection descriptor's message list; it must match this message's
    // position there or reflection returns another message's descriptor.
    get { return global::MyReflection.Descriptor.MessageTypes[25]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }
#endregion
#region 构造函数
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameHeader() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameHeader(FrameHeader other) : this() {
    // Copying the mask makes the copy answer every Has* check the same way as the source.
    _hasBits0 = other._hasBits0;
    roomId_ = other.roomId_;
    roomIndex_ = other.roomIndex_;
    mapId_ = other.mapId_;
    myUserId_ = other.myUserId_;
    // Strings are immutable, so sharing the reference is enough; a null here keeps the field unset
    // in the copy.
    deviceInfo_ = other.deviceInfo_;
    // The lists are cloned so adding or removing entries on the copy leaves the source's lists
    // unchanged.
    goldInfos_ = other.goldInfos_.Clone();
    playerInfos_ = other.playerInfos_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameHeader Clone() {
    return new FrameHeader(this);
  }

  /// <summary>Field number for the "roomId" field.</summary>
  public const int RoomIdFieldNumber = 1;
  private readonly static int RoomIdDefaultValue = 0;

  private int roomId_;
  /// <summary>
  ///房间id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoomId {
    // When bit 1 is clear the default is returned, so a stale roomId_ left behind by ClearRoomId
    // is never seen.
    get { if ((_hasBits0 & 1) != 0) { return roomId_; } else { return RoomIdDefaultValue; } }
    set {
      // Setting any value, including 0, marks the field present, so WriteTo will emit it.
      _hasBits0 |= 1;
      roomId_ = value;
    }
  }
  /// <summary>Gets whether the "roomId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRoomId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "roomId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRoomId() {
    // Only the bit is cleared; roomId_ keeps its old value but the getter hides it.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "roomIndex" field.</summary>
  public const int RoomIndexFieldNumber = 2;
  private readonly static int RoomIndexDefaultValue = 0;

  private int roomIndex_;
  /// <summary>
  ///服务器分配的房间ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoomIndex {
    // Same presence scheme as RoomId, using bit 2.
    get { if ((_hasBits0 & 2) != 0) { return roomIndex_; } else { return RoomIndexDefaultValue; } }
    set {
      _hasBits0 |= 2;
      roomIndex_ = value;
    }
  }
  /// <summary>Gets whether the "roomIndex" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRoomIndex {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "roomIndex" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRoomIndex() {
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "mapId" field.</summary>
  public const int MapIdFieldNumber = 3;
  private readonly static int MapIdDefaultValue = 0;

  private int mapId_;
  /// <summary>
  ///地图ID，进入战斗的地图ID ReqJoinRoom传过来的数据
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MapId {
    // Same presence scheme, using bit 4.
    get { if ((_hasBits0 & 4) != 0) { return mapId_; } else { return MapIdDefaultValue; } }
    set {
      _hasBits0 |= 4;
      mapId_ = value;
    }
  }
  /// <summary>Gets whether the "mapId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasMapId {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "mapId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearMapId() {
    _hasBits0 &= ~4;
  }

  /// <summary>Field number for the "myUserId" field.</summary>
  public const int MyUserIdFieldNumber = 4;
  private readonly static int MyUserIdDefaultValue = 0;

  private int myUserId_;
  /// <summary>
  ///本玩家ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MyUserId {
    // Same presence scheme, using bit 8.
    get { if ((_hasBits0 & 8) != 0) { return myUserId_; } else { return MyUserIdDefaultValue; } }
    set {
      _hasBits0 |= 8;
      myUserId_ = value;
    }
  }
  /// <summary>Gets whether the "myUserId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasMyUserId {
    get { return (_hasBits0 & 8) != 0; }
  }
  /// <summary>Clears the value of the "myUserId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearMyUserId() {
    _hasBits0 &= ~8;
  }

  /// <summary>Field number for the "deviceInfo" field.</summary>
  public const int DeviceInfoFieldNumber = 5;
  private readonly static string DeviceInfoDefaultValue = "";

  private string deviceInfo_;
  /// <summary>
  ///本玩家手机设备信息
  ///如：iPhone SE1 WIFI
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DeviceInfo {
    // This field tracks presence with null instead of a bit, so the getter substitutes the default
    // when unset.
    get { return deviceInfo_ ?? DeviceInfoDefaultValue; }
    set {
      // Null is rejected with an exception; ClearDeviceInfo is the way to make the field absent.
      deviceInfo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "deviceInfo" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasDeviceInfo {
    get { return deviceInfo_ != null; }
  }
  /// <summary>Clears the value of the "deviceInfo" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearDeviceInfo() {
    // Null makes HasDeviceInfo false, so WriteTo and CalculateSize skip the field.
    deviceInfo_ = null;
  }

  /// <summary>Field number for the "goldInfos" field.</summary>
  public const int GoldInfosFieldNumber = 6;
  /// <summary>
  /// Tag 50 is field 6 shifted left by 3 with wire type 2 (length-delimited), so each GoldInfo is
  /// written as its own tagged, length-prefixed entry.
  /// </summary>
  private static readonly pb::FieldCodec<global::GoldInfo> _repeated_goldInfos_codec
      = pb::FieldCodec.ForMessage(50, global::GoldInfo.Parser);
  /// <summary>
  /// The list object is readonly; callers change its contents through GoldInfos instead of
  /// replacing it.
  /// </summary>
  private readonly pbc::RepeatedField<global::GoldInfo> goldInfos_ = new pbc::RepeatedField<global::GoldInfo>();
  /// <summary>
  ///金币信息
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::GoldInfo> GoldInfos {
    get { return goldInfos_; }
  }

  /// <summary>Field number for the "playerInfos" field.</summary>
  public const int PlayerInfosFieldNumber = 7;
  /// <summary>
  /// Tag 58 is field 7 shifted left by 3 with wire type 2, one entry per FramePlayerInfo.
  /// </summary>
  private static readonly pb::FieldCodec<global::FramePlayerInfo> _repeated_playerInfos_codec
      = pb::FieldCodec.ForMessage(58, global::FramePlayerInfo.Parser);
  private readonly pbc::RepeatedField<global::FramePlayerInfo> playerInfos_ = new pbc::RepeatedField<global::FramePlayerInfo>();
  /// <summary>
  ///玩家信息
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::FramePlayerInfo> PlayerInfos {
    get { return playerInfos_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A null or non-FrameHeader argument becomes null, which the typed overload answers with
    // false.
    return Equals(other as FrameHeader);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FrameHeader other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Scalars are compared through their getters, so an unset field compares as its default value.
    if (RoomId != other.RoomId) return false;
    if (RoomIndex != other.RoomIndex) return false;
    if (MapId != other.MapId) return false;
    if (MyUserId != other.MyUserId) return false;
    if (DeviceInfo != other.DeviceInfo) return false;
    // RepeatedField equality checks count and each element in order.
    if(!goldInfos_.Equals(other.goldInfos_)) return false;
    if(!playerInfos_.Equals(other.playerInfos_)) return false;
    // The static object.Equals returns true when both sets are null.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Unset scalars add nothing to the XOR, while both lists always contribute, even when empty.
    int hash = 1;
    if (HasRoomId) hash ^= RoomId.GetHashCode();
    if (HasRoomIndex) hash ^= RoomIndex.GetHashCode();
    if (HasMapId) hash ^= MapId.GetHashCode();
    if (HasMyUserId) hash ^= MyUserId.GetHashCode();
    if (HasDeviceInfo) hash ^= DeviceInfo.GetHashCode();
    hash ^= goldInfos_.GetHashCode();
    hash ^= playerInfos_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for debugging, not the binary wire form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields go out in ascending field number and only when present; tags 8, 16, 24 and 32 are
    // fields 1 to 4 with wire type 0 (varint), and 42 is field 5 with wire type 2.
    if (HasRoomId) {
      output.WriteRawTag(8);
      output.WriteInt32(RoomId);
    }
    if (HasRoomIndex) {
      output.WriteRawTag(16);
      output.WriteInt32(RoomIndex);
    }
    if (HasMapId) {
      output.WriteRawTag(24);
      output.WriteInt32(MapId);
    }
    if (HasMyUserId) {
      output.WriteRawTag(32);
      output.WriteInt32(MyUserId);
    }
    if (HasDeviceInfo) {
      output.WriteRawTag(42);
      output.WriteString(DeviceInfo);
    }
    // An empty list writes nothing; otherwise each element gets its own tag and length prefix.
    goldInfos_.WriteTo(output, _repeated_goldInfos_codec);
    playerInfos_.WriteTo(output, _repeated_playerInfos_codec);
    if (_unknownFields != null) {
      // Unknown fields are appended after all known fields.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // This must total exactly the bytes WriteTo emits, so any field added to or removed from
    // WriteTo needs the same change here.
    int size = 0;
    if (HasRoomId) {
      // The 1 is the tag byte, since every tag here is below 128 and fits one varint byte; a
      // negative Int32 encodes as 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomId);
    }
    if (HasRoomIndex) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomIndex);
    }
    if (HasMapId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapId);
    }
    if (HasMyUserId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MyUserId);
    }
    if (HasDeviceInfo) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceInfo);
    }
    size += goldInfos_.CalculateSize(_repeated_goldInfos_codec);
    size += playerInfos_.CalculateSize(_repeated_playerInfos_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FrameHeader other) {
    // Merging from null leaves this instance untouched.
    if (other == null) {
      return;
    }
    // Only fields present in other overwrite; fields absent there keep this instance's values.
    if (other.HasRoomId) {
      RoomId = other.RoomId;
    }
    if (other.HasRoomIndex) {
      RoomIndex = other.RoomIndex;
    }
    if (other.HasMapId) {
      MapId = other.MapId;
    }
    if (other.HasMyUserId) {
      MyUserId = other.MyUserId;
    }
    if (other.HasDeviceInfo) {
      DeviceInfo = other.DeviceInfo;
    }
    // Lists are appended, not replaced: merging a header with 2 players into one with 3 leaves 5.
    goldInfos_.Add(other.goldInfos_);
    playerInfos_.Add(other.playerInfos_);
    // Unknown fields from both sides are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are stored instead of discarded, and the library reads past their
          // value.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If a tag repeats in the input, the last value wins; the setter also sets the presence
          // bit.
          RoomId = input.ReadInt32();
          break;
        }
        case 16: {
          RoomIndex = input.ReadInt32();
          break;
        }
        case 24: {
          MapId = input.ReadInt32();
          break;
        }
        case 32: {
          MyUserId = input.ReadInt32();
          break;
        }
        case 42: {
          // Reading even an empty string marks DeviceInfo present, because the value is non-null.
          DeviceInfo = input.ReadString();
          break;
        }
        case 50: {
          // Each occurrence of tag 50 appends to the existing list rather than resetting it.
          goldInfos_.AddEntriesFrom(input, _repeated_goldInfos_codec);
          break;
        }
        case 58: {
          // Player entries are appended in the order they appear in the stream.
          playerInfos_.AddEntriesFrom(input, _repeated_playerInfos_codec);
          break;
        }
      }
    }
  }
#endregion
}
#endregion
#endregion Designer generated code
