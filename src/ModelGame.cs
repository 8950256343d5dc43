/*
 * Two protobuf messages for game state: a player record and a room join request. The player record
 * holds an id, an optional action submessage and three repeated int lists. The join request holds
 * a 64-bit room id and an int gid. Each class records whether its scalars are set in the bit mask
 * _hasBits0, and WriteTo, CalculateSize, GetHashCode and both MergeFrom overloads check those bits
 * rather than the stored values. Parsing goes through Parser into MergeFrom(CodedInputStream),
 * which dispatches on wire tags and keeps unrecognized fields in _unknownFields so WriteTo emits
 * them again. Both types carry XLua's Hotfix and LuaCallCSharp attributes.
 */
using System;
using UnityEngine;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using XLua;
using DG.Tweening;

/// <summary>
/// Player message: field 1 tracks presence through bit 1 of _hasBits0, the submessage through a
/// non-null reference, and the three lists have no presence flag beyond being empty.
/// </summary>
[Hotfix]
[LuaCallCSharp]
public sealed class ModelPlayerInfo : pb::IMessage<ModelPlayerInfo> {
  /// <summary>
  /// Shared parser whose factory creates an empty instance that parsing then fills in.
  /// </summary>
  private static readonly pb::MessageParser<ModelPlayerInfo> _parser = new pb::MessageParser<ModelPlayerInfo>(() => new ModelPlayerInfo());
  /// <summary>
  /// Stays null until an unrecognized field is read or merged in, and every null check below treats
  /// null as having no extra fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ModelPlayerInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position 13, so this depends on the order of the reflection
    // class's message list.
    get { return global::MyReflection.Descriptor.MessageTypes[13]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

#region Constructors

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ModelPlayerInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ModelPlayerInfo(ModelPlayerInfo other) : this() {
    // Copying the bit mask along with the raw value keeps a cleared field cleared in the copy,
    // even though userId_ may still hold an old number.
    _hasBits0 = other._hasBits0;
    userId_ = other.userId_;
    // The submessage is cloned so edits to the copy do not reach the source, and null stays null.
    actionInfo_ = other.actionInfo_ != null ? other.actionInfo_.Clone() : null;
    position_ = other.position_.Clone();
    rotation_ = other.rotation_.Clone();
    modelRotation_ = other.modelRotation_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ModelPlayerInfo Clone() {
    return new ModelPlayerInfo(this);
  }

#endregion

#region Properties

  /// <summary>Field number for the "user_id" field.</summary>
  public const int UserIdFieldNumber = 1;
  private readonly static int UserIdDefaultValue = 0;

  private int userId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int UserId {
    // While bit 1 is clear this returns 0 whatever userId_ holds, which is why ClearUserId need
    // not reset the field.
    get { if ((_hasBits0 & 1) != 0) { return userId_; } else { return UserIdDefaultValue; } }
    set {
      // Any assignment, including 0, marks the field present, so UserId = 0 is still written as
      // tag 8 followed by one zero byte.
      _hasBits0 |= 1;
      userId_ = value;
    }
  }
  /// <summary>Gets whether the "user_id" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasUserId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "user_id" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearUserId() {
    // Clears only the presence bit: userId_ keeps its value but is hidden by the getter and
    // skipped by WriteTo and CalculateSize.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "action_info" field.</summary>
  public const int ActionInfoFieldNumber = 2;
  /// <summary>
  /// Null means absent, because the submessage has no presence bit of its own.
  /// </summary>
  private ActionInfo actionInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ActionInfo ActionInfo {
    get { return actionInfo_; }
    set {
      actionInfo_ = value;
    }
  }

  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 3;
  /// <summary>
  /// Tag 24 is field 3 with varint wire type (3 &lt;&lt; 3 | 0), so WriteTo writes each element
  /// with its own tag rather than as one packed block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_position_codec
      = pb::FieldCodec.ForInt32(24);
  /// <summary>
  /// Readonly and never null; callers change the list in place through Position.
  /// </summary>
  private readonly pbc::RepeatedField<int> position_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> Position {
    get { return position_; }
  }

  /// <summary>Field number for the "rotation" field.</summary>
  public const int RotationFieldNumber = 4;
  /// <summary>
  /// Tag 32 is field 4 as varint (4 &lt;&lt; 3 | 0), written one element per tag like position.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_rotation_codec
      = pb::FieldCodec.ForInt32(32);
  private readonly pbc::RepeatedField<int> rotation_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> Rotation {
    get { return rotation_; }
  }

  /// <summary>Field number for the "model_rotation" field.</summary>
  public const int ModelRotationFieldNumber = 5;
  /// <summary>
  /// Tag 40 is field 5 as varint (5 &lt;&lt; 3 | 0).
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_modelRotation_codec
      = pb::FieldCodec.ForInt32(40);
  private readonly pbc::RepeatedField<int> modelRotation_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> ModelRotation {
    get { return modelRotation_; }
  }

#endregion

#region Methods

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // The as cast turns any other type into null, which the typed overload rejects.
    return Equals(other as ModelPlayerInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ModelPlayerInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The comparison goes through the getter, so a cleared field and one set explicitly to 0
    // compare equal.
    if (UserId != other.UserId) return false;
    if (!object.Equals(ActionInfo, other.ActionInfo)) return false;
    // List equality is element by element in order, so [1, 2] and [2, 1] differ.
    if(!position_.Equals(other.position_)) return false;
    if(!rotation_.Equals(other.rotation_)) return false;
    if(!modelRotation_.Equals(other.modelRotation_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field.
    int hash = 1;
    // A UserId set to 0 adds 0.GetHashCode(), which is 0, so it hashes the same as an unset one,
    // in line with Equals.
    if (HasUserId) hash ^= UserId.GetHashCode();
    if (actionInfo_ != null) hash ^= ActionInfo.GetHashCode();
    hash ^= position_.GetHashCode();
    hash ^= rotation_.GetHashCode();
    hash ^= modelRotation_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in field-number order, and unset scalars and a null submessage are left
    // out entirely.
    if (HasUserId) {
      // 8 is field 1 with varint wire type (1 << 3 | 0).
      output.WriteRawTag(8);
      output.WriteInt32(UserId);
    }
    if (actionInfo_ != null) {
      // 18 is field 2, length-delimited (2 << 3 | 2); WriteMessage writes the submessage's length
      // and then its bytes.
      output.WriteRawTag(18);
      output.WriteMessage(ActionInfo);
    }
    // An empty list writes nothing.
    position_.WriteTo(output, _repeated_position_codec);
    rotation_.WriteTo(output, _repeated_rotation_codec);
    modelRotation_.WriteTo(output, _repeated_modelRotation_codec);
    if (_unknownFields != null) {
      // Unknown fields go last, so a parse-then-write round trip keeps them but places them after
      // the known ones.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (HasUserId) {
      // The leading 1 is the one-byte tag, valid because every field number is below 16. For
      // example, UserId 300 takes a two-byte varint, giving 3 bytes, and any negative value takes
      // 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
    }
    if (actionInfo_ != null) {
      // ComputeMessageSize includes the submessage's length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
    }
    // Each element adds one tag byte plus its varint, so Position [5, 7] adds 4 bytes.
    size += position_.CalculateSize(_repeated_position_codec);
    size += rotation_.CalculateSize(_repeated_rotation_codec);
    size += modelRotation_.CalculateSize(_repeated_modelRotation_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ModelPlayerInfo other) {
    if (other == null) {
      return;
    }
    // Only a set scalar overwrites; if it is unset in other, this instance's value and bit stay as
    // they are.
    if (other.HasUserId) {
      UserId = other.UserId;
    }
    // Merges into the existing submessage field by field instead of replacing it, creating an
    // empty one first when this side has none.
    if (other.actionInfo_ != null) {
      if (actionInfo_ == null) {
        ActionInfo = new global::ActionInfo();
      }
      ActionInfo.MergeFrom(other.ActionInfo);
    }
    // Lists are appended, not replaced: merging [3] into [1, 2] gives [1, 2, 3].
    position_.Add(other.position_);
    rotation_.Add(other.rotation_);
    modelRotation_.Add(other.modelRotation_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags are stored rather than dropped, and so is a known field number with an
          // unexpected wire type, such as tag 10 for field 1.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // A repeated tag 8 overwrites the earlier value; the setter marks the field present.
          UserId = input.ReadInt32();
          break;
        }
        case 18: {
          // A second occurrence of field 2 merges into the instance created by the first.
          if (actionInfo_ == null) {
            ActionInfo = new global::ActionInfo();
          }
          input.ReadMessage(ActionInfo);
          break;
        }
        // 26 is field 3 in packed, length-delimited form and 24 is a single varint element;
        // AddEntriesFrom reads either form and appends.
        case 26:
        case 24: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
        // Field 4 likewise: 34 is packed and 32 is a single element.
        case 34:
        case 32: {
          rotation_.AddEntriesFrom(input, _repeated_rotation_codec);
          break;
        }
        // Field 5 likewise: 42 is packed and 40 is a single element.
        case 42:
        case 40: {
          modelRotation_.AddEntriesFrom(input, _repeated_modelRotation_codec);
          break;
        }
      }
    }
  }

  #endregion
}

/// <summary>
/// Join request with two optional scalars, each with its own presence bit.
/// </summary>
[Hotfix]
[LuaCallCSharp]
public sealed class JoinRoomRequest : pb::IMessage<JoinRoomRequest> {
  private static readonly pb::MessageParser<JoinRoomRequest> _parser = new pb::MessageParser<JoinRoomRequest>(() => new JoinRoomRequest());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 (value 1) marks RoomId as set and bit 2 (value 2) marks Gid.
  /// </summary>
  private int _hasBits0;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<JoinRoomRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Looked up by position 14 in the same descriptor list.
    get { return global::MyReflection.Descriptor.MessageTypes[14]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

#region Constructors

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public JoinRoomRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public JoinRoomRequest(JoinRoomRequest other) : this() {
    _hasBits0 = other._hasBits0;
    roomId_ = other.roomId_;
    gid_ = other.gid_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public JoinRoomRequest Clone() {
    return new JoinRoomRequest(this);
  }

#endregion

#region Properties

  /// <summary>Field number for the "room_id" field.</summary>
  public const int RoomIdFieldNumber = 1;
  private readonly static long RoomIdDefaultValue = 0L;

  private long roomId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long RoomId {
    // Returns 0L while bit 1 is clear.
    get { if ((_hasBits0 & 1) != 0) { return roomId_; } else { return RoomIdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      roomId_ = value;
    }
  }
  /// <summary>Gets whether the "room_id" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasRoomId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "room_id" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearRoomId() {
    // Clears only bit 1, leaving Gid's bit 2 untouched.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "gid" field.</summary>
  public const int GidFieldNumber = 2;
  private readonly static int GidDefaultValue = 0;

  private int gid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Gid {
    // Checks bit 2, so Gid's presence is independent of RoomId's.
    get { if ((_hasBits0 & 2) != 0) { return gid_; } else { return GidDefaultValue; } }
    set {
      _hasBits0 |= 2;
      gid_ = value;
    }
  }
  /// <summary>Gets whether the "gid" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasGid {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "gid" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearGid() {
    _hasBits0 &= ~2;
  }

#endregion

#region Methods

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as JoinRoomRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(JoinRoomRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compared through the getters, so a cleared field equals one set to 0.
    if (RoomId != other.RoomId) return false;
    if (Gid != other.Gid) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (HasRoomId) hash ^= RoomId.GetHashCode();
    if (HasGid) hash ^= Gid.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (HasRoomId) {
      // Tag 8 is field 1 as varint, and WriteInt64 writes a negative room id as 10 bytes.
      output.WriteRawTag(8);
      output.WriteInt64(RoomId);
    }
    if (HasGid) {
      // 16 is field 2 with varint wire type (2 << 3 | 0).
      output.WriteRawTag(16);
      output.WriteInt32(Gid);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (HasRoomId) {
      // For example, RoomId 1 adds 1 + 1 = 2 bytes, and a Gid of 300 adds 1 + 2 more, for 5 in
      // total.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(RoomId);
    }
    if (HasGid) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gid);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(JoinRoomRequest other) {
    if (other == null) {
      return;
    }
    // Only fields set in other are copied; the rest keep their current values.
    if (other.HasRoomId) {
      RoomId = other.RoomId;
    }
    if (other.HasGid) {
      Gid = other.Gid;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // ReadInt64 pairs with the WriteInt64 used in WriteTo; tag 16 and other unlisted tags
          // fall to default.
          RoomId = input.ReadInt64();
          break;
        }
        case 16: {
          Gid = input.ReadInt32();
          break;
        }
      }
    }
  }
#endregion
}
