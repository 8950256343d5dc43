/*
 * Defines ChangeInfo, a Protocol Buffers message that carries a change type, a user id, an id, an
 * amount and four repeated number lists: position, rotation, move direction and receive direction.
 * Each optional scalar keeps a presence bit in _hasBits0. A getter falls back to a default when
 * its field was never set, and serialization skips unset values. Bytes come in through
 * MergeFrom(CodedInputStream), which Parser reaches, and go out through WriteTo, whose length
 * CalculateSize predicts. Tags the reader does not recognize are kept in _unknownFields and
 * written back out.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 0618, 3021
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class ChangeInfo : pb::IMessage<ChangeInfo>
    , global::System.IEquatable<ChangeInfo>
{
  /// <summary>
  /// Parser builds each message by creating an empty ChangeInfo with this factory and then merging
  /// the input into it.
  /// </summary>
  private static readonly pb::MessageParser<ChangeInfo> _parser = new pb::MessageParser<ChangeInfo>(() => new ChangeInfo());
  /// <summary>
  /// Holds fields read from input whose tags this class does not handle. It stays null until one
  /// arrives, which is why every use either checks for null or passes it through UnknownFieldSet
  /// helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Presence flags for the optional scalars: bit 1 is changeType, 2 is userId, 4 is id and 8 is
  /// amount. Setters raise a bit and Clear methods drop it. Repeated fields need no bit, because an
  /// empty list counts as absent.
  /// </summary>
  private int _hasBits0;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ChangeInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 27 must match this message's position among the message types of the reflection
    // descriptor. A mismatch would give reflection and JSON formatting the wrong field layout.
    get { return global::MyReflection.Descriptor.MessageTypes[27]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChangeInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChangeInfo(ChangeInfo other) : this() {
    // Copying the bits preserves which fields were set, so an unset field in a clone still reports
    // HasX as false instead of holding a default as if it had been assigned.
    _hasBits0 = other._hasBits0;
    changeType_ = other.changeType_;
    userId_ = other.userId_;
    // The lists are cloned, not shared, so adding to the copy's Position leaves the source
    // untouched.
    position_ = other.position_.Clone();
    rotation_ = other.rotation_.Clone();
    id_ = other.id_;
    amount_ = other.amount_;
    moveDirection_ = other.moveDirection_.Clone();
    receiveDirection_ = other.receiveDirection_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ChangeInfo Clone() {
    return new ChangeInfo(this);
  }

  /// <summary>Field number for the "changeType" field.</summary>
  public const int ChangeTypeFieldNumber = 1;
  /// <summary>
  /// ChangeType returns this while bit 1 is clear, so an unset change type reads as Move.
  /// </summary>
  private readonly static global::ChangeType ChangeTypeDefaultValue = global::ChangeType.Move;

  private global::ChangeType changeType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ChangeType ChangeType {
    // After ClearChangeType, changeType_ may still hold a stale value; the bit, not the field,
    // decides what is returned.
    get { if ((_hasBits0 & 1) != 0) { return changeType_; } else { return ChangeTypeDefaultValue; } }
    set {
      _hasBits0 |= 1;
      changeType_ = value;
    }
  }
  /// <summary>Gets whether the "changeType" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasChangeType {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "changeType" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearChangeType() {
    // Only the bit is cleared. changeType_ keeps its old value but is ignored until it is set
    // again.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "userId" field.</summary>
  public const int UserIdFieldNumber = 2;
  private readonly static int UserIdDefaultValue = 0;

  private int userId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserId {
    get { if ((_hasBits0 & 2) != 0) { return userId_; } else { return UserIdDefaultValue; } }
    set {
      _hasBits0 |= 2;
      userId_ = value;
    }
  }
  /// <summary>Gets whether the "userId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasUserId {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "userId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearUserId() {
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 3;
  /// <summary>
  /// Tag 29 is field 3 with wire type 5 (fixed 32-bit), so WriteTo emits each float separately as a
  /// tag plus four bytes. Two floats therefore take 10 bytes.
  /// </summary>
  private static readonly pb::FieldCodec<float> _repeated_position_codec
      = pb::FieldCodec.ForFloat(29);
  private readonly pbc::RepeatedField<float> position_ = new pbc::RepeatedField<float>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<float> Position {
    get { return position_; }
  }

  /// <summary>Field number for the "rotation" field.</summary>
  public const int RotationFieldNumber = 4;
  private static readonly pb::FieldCodec<float> _repeated_rotation_codec
      = pb::FieldCodec.ForFloat(37);
  private readonly pbc::RepeatedField<float> rotation_ = new pbc::RepeatedField<float>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<float> Rotation {
    get { return rotation_; }
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 6;
  private readonly static int IdDefaultValue = 0;

  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { if ((_hasBits0 & 4) != 0) { return id_; } else { return IdDefaultValue; } }
    set {
      _hasBits0 |= 4;
      id_ = value;
    }
  }
  /// <summary>Gets whether the "id" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasId {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "id" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearId() {
    _hasBits0 &= ~4;
  }

  /// <summary>Field number for the "amount" field.</summary>
  public const int AmountFieldNumber = 7;
  private readonly static int AmountDefaultValue = 0;

  private int amount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Amount {
    get { if ((_hasBits0 & 8) != 0) { return amount_; } else { return AmountDefaultValue; } }
    set {
      _hasBits0 |= 8;
      amount_ = value;
    }
  }
  /// <summary>Gets whether the "amount" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasAmount {
    get { return (_hasBits0 & 8) != 0; }
  }
  /// <summary>Clears the value of the "amount" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearAmount() {
    _hasBits0 &= ~8;
  }

  /// <summary>Field number for the "moveDirection" field.</summary>
  public const int MoveDirectionFieldNumber = 8;
  private static readonly pb::FieldCodec<float> _repeated_moveDirection_codec
      = pb::FieldCodec.ForFloat(69);
  private readonly pbc::RepeatedField<float> moveDirection_ = new pbc::RepeatedField<float>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<float> MoveDirection {
    get { return moveDirection_; }
  }

  /// <summary>Field number for the "receiveDirection" field.</summary>
  public const int ReceiveDirectionFieldNumber = 9;
  /// <summary>
  /// Tag 72 is field 9 with wire type 0 (varint), so each int is written as its own tag followed by
  /// a varint.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_receiveDirection_codec
      = pb::FieldCodec.ForInt32(72);
  private readonly pbc::RepeatedField<int> receiveDirection_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> ReceiveDirection {
    get { return receiveDirection_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Any argument that is not a ChangeInfo becomes null through the as cast and so compares
    // unequal.
    return Equals(other as ChangeInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ChangeInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Getters are compared here, so an unset field and one explicitly set to its default count as
    // equal.
    if (ChangeType != other.ChangeType) return false;
    if (UserId != other.UserId) return false;
    // RepeatedField equality checks element by element in order, so [1,2] and [2,1] differ.
    if(!position_.Equals(other.position_)) return false;
    if(!rotation_.Equals(other.rotation_)) return false;
    if (Id != other.Id) return false;
    if (Amount != other.Amount) return false;
    if(!moveDirection_.Equals(other.moveDirection_)) return false;
    if(!receiveDirection_.Equals(other.receiveDirection_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only scalars that are set feed the hash. The lists always do, and unknown fields do whenever
    // present.
    if (HasChangeType) hash ^= ChangeType.GetHashCode();
    if (HasUserId) hash ^= UserId.GetHashCode();
    hash ^= position_.GetHashCode();
    hash ^= rotation_.GetHashCode();
    if (HasId) hash ^= Id.GetHashCode();
    if (HasAmount) hash ^= Amount.GetHashCode();
    hash ^= moveDirection_.GetHashCode();
    hash ^= receiveDirection_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON text for diagnostics.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (HasChangeType) {
      // Each raw tag here is field number times eight plus wire type. For example, 8 is field 1 as
      // a varint, and 56 = 7*8 + 0 is amount.
      output.WriteRawTag(8);
      output.WriteEnum((int) ChangeType);
    }
    if (HasUserId) {
      output.WriteRawTag(16);
      output.WriteInt32(UserId);
    }
    // An empty list writes nothing, so an absent repeated field and an empty one look the same on
    // the wire.
    position_.WriteTo(output, _repeated_position_codec);
    rotation_.WriteTo(output, _repeated_rotation_codec);
    if (HasId) {
      output.WriteRawTag(48);
      output.WriteInt32(Id);
    }
    if (HasAmount) {
      output.WriteRawTag(56);
      output.WriteInt32(Amount);
    }
    moveDirection_.WriteTo(output, _repeated_moveDirection_codec);
    receiveDirection_.WriteTo(output, _repeated_receiveDirection_codec);
    // Unknown fields are written last, after all known ones, so extra fields read from input are
    // carried through to the output.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // This must mirror WriteTo condition for condition. A field added to one without the other
    // makes the computed length disagree with the bytes actually written.
    int size = 0;
    if (HasChangeType) {
      // The 1 is the tag byte, since every tag here is below 128 and fits in one varint byte. For
      // example, an amount of 300 adds 1 + 2 = 3 bytes, while a negative int32 takes 10 bytes as a
      // varint.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChangeType);
    }
    if (HasUserId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
    }
    size += position_.CalculateSize(_repeated_position_codec);
    size += rotation_.CalculateSize(_repeated_rotation_codec);
    if (HasId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (HasAmount) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Amount);
    }
    size += moveDirection_.CalculateSize(_repeated_moveDirection_codec);
    size += receiveDirection_.CalculateSize(_repeated_receiveDirection_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ChangeInfo other) {
    // A null source is ignored rather than throwing.
    if (other == null) {
      return;
    }
    if (other.HasChangeType) {
      ChangeType = other.ChangeType;
    }
    if (other.HasUserId) {
      UserId = other.UserId;
    }
    // Repeated fields are appended, not replaced, so merging [3] into [1,2] gives [1,2,3]. Scalars
    // are overwritten only when they are set in other.
    position_.Add(other.position_);
    rotation_.Add(other.rotation_);
    if (other.HasId) {
      Id = other.Id;
    }
    if (other.HasAmount) {
      Amount = other.Amount;
    }
    moveDirection_.Add(other.moveDirection_);
    receiveDirection_.Add(other.receiveDirection_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop, so this reads until the input is
    // used up.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognized tags are stored rather than dropped, so WriteTo can reproduce them.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // Assigning through the property sets the presence bit. If the same tag appears again it
          // overwrites, so the last value in the input wins.
          ChangeType = (global::ChangeType) input.ReadEnum();
          break;
        }
        case 16: {
          UserId = input.ReadInt32();
          break;
        }
        // Both encodings are accepted: 26 is field 3 as a packed length-delimited block, and 29 is
        // a single fixed32 float. AddEntriesFrom reads whichever form the tag indicates and
        // appends the values.
        case 26:
        case 29: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
        case 34:
        case 37: {
          rotation_.AddEntriesFrom(input, _repeated_rotation_codec);
          break;
        }
        case 48: {
          Id = input.ReadInt32();
          break;
        }
        case 56: {
          Amount = input.ReadInt32();
          break;
        }
        case 66:
        case 69: {
          moveDirection_.AddEntriesFrom(input, _repeated_moveDirection_codec);
          break;
        }
        // 74 is the packed form of field 9, and 72 is a single varint entry.
        case 74:
        case 72: {
          receiveDirection_.AddEntriesFrom(input, _repeated_receiveDirection_codec);
          break;
        }
      }
    }
  }

}

#endregion
