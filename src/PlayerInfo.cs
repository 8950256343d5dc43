/*
 * PlayerInfo is a protobuf message that holds a user id, a role type and two float lists for
 * position and rotation. The two int fields track presence through bits in _hasBits0, so an unset
 * field reads as 0 and is skipped when writing, sizing and hashing. CalculateSize mirrors WriteTo
 * field for field and returns the number of bytes it will emit. MergeFrom(CodedInputStream) reads
 * tags until the stream ends and keeps unrecognised ones in _unknownFields, which WriteTo writes
 * back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class PlayerInfo : pb::IMessage<PlayerInfo> {
  private static readonly pb::MessageParser<PlayerInfo> _parser = new pb::MessageParser<PlayerInfo>(() => new PlayerInfo());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 marks UserId as set and bit 2 marks RoleType; setters raise the bit and the Clear
  /// methods only drop it, leaving the old value in the backing field.
  /// </summary>
  private int _hasBits0;
  public static pb::MessageParser<PlayerInfo> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    get { return MyReflection.Descriptor.MessageTypes[26]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public PlayerInfo() {
  }

  /// <summary>
  /// The presence bits and scalars are copied directly, while both float lists are cloned so the
  /// copy does not share them with the original.
  /// </summary>
  public PlayerInfo(PlayerInfo other) : this() {
    _hasBits0 = other._hasBits0;
    userId_ = other.userId_;
    roleType_ = other.roleType_;
    position_ = other.position_.Clone();
    rotation_ = other.rotation_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public PlayerInfo Clone() {
    return new PlayerInfo(this);
  }

  public const int UserIdFieldNumber = 1;
  private static readonly int UserIdDefaultValue = 0;

  private int userId_;
  public int UserId {
    // Once the bit is cleared this returns 0 even though userId_ may still hold an earlier value.
    get { if ((_hasBits0 & 1) != 0) { return userId_; } else { return UserIdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      userId_ = value;
    }
  }
  public bool HasUserId {
    get { return (_hasBits0 & 1) != 0; }
  }
  public void ClearUserId() {
    _hasBits0 &= ~1;
  }

  public const int RoleTypeFieldNumber = 2;
  private static readonly int RoleTypeDefaultValue = 0;

  private int roleType_;
  public int RoleType {
    get { if ((_hasBits0 & 2) != 0) { return roleType_; } else { return RoleTypeDefaultValue; } }
    set {
      _hasBits0 |= 2;
      roleType_ = value;
    }
  }
  public bool HasRoleType {
    get { return (_hasBits0 & 2) != 0; }
  }
  public void ClearRoleType() {
    _hasBits0 &= ~2;
  }

  public const int PositionFieldNumber = 3;
  private static readonly pb::FieldCodec<float> _repeated_position_codec
      = pb::FieldCodec.ForFloat(29);
  private readonly pbc::RepeatedField<float> position_ = new pbc::RepeatedField<float>();
  public pbc::RepeatedField<float> Position {
    get { return position_; }
  }

  public const int RotationFieldNumber = 4;
  private static readonly pb::FieldCodec<float> _repeated_rotation_codec
      = pb::FieldCodec.ForFloat(37);
  private readonly pbc::RepeatedField<float> rotation_ = new pbc::RepeatedField<float>();
  public pbc::RepeatedField<float> Rotation {
    get { return rotation_; }
  }

  public override bool Equals(object other) {
    return Equals(other as PlayerInfo);
  }

  public bool Equals(PlayerInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Comparing through the getters makes a cleared field equal an unset one, whatever stale value
    // the backing field holds.
    if (UserId != other.UserId) return false;
    if (RoleType != other.RoleType) return false;
    if(!position_.Equals(other.position_)) return false;
    if(!rotation_.Equals(other.rotation_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    // A field explicitly set to 0 contributes 0 to the XOR, so it hashes the same as an unset
    // field, matching Equals.
    if (HasUserId) hash ^= UserId.GetHashCode();
    if (HasRoleType) hash ^= RoleType.GetHashCode();
    hash ^= position_.GetHashCode();
    hash ^= rotation_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (HasUserId) {
      // Tag 8 is (1 << 3) | 0, field 1 as a varint; 16 below is the same for field 2.
      output.WriteRawTag(8);
      output.WriteInt32(UserId);
    }
    if (HasRoleType) {
      output.WriteRawTag(16);
      output.WriteInt32(RoleType);
    }
    position_.WriteTo(output, _repeated_position_codec);
    rotation_.WriteTo(output, _repeated_rotation_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (HasUserId) {
      // One byte for the tag plus the varint length of the value, so a negative int32 costs 1 + 10
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
    }
    if (HasRoleType) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoleType);
    }
    size += position_.CalculateSize(_repeated_position_codec);
    size += rotation_.CalculateSize(_repeated_rotation_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(PlayerInfo other) {
    if (other == null) {
      return;
    }
    if (other.HasUserId) {
      UserId = other.UserId;
    }
    if (other.HasRoleType) {
      RoleType = other.RoleType;
    }
    // Lists are appended, not replaced, while scalars are overwritten only when set in other.
    position_.Add(other.position_);
    rotation_.Add(other.rotation_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag yields 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised fields are kept so they survive a parse and rewrite.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UserId = input.ReadInt32();
          break;
        }
        case 16: {
          RoleType = input.ReadInt32();
          break;
        }
        // 26 is (3 << 3) | 2, the packed length-delimited form, and 29 is a single fixed32 entry;
        // accepting both lets either encoding parse.
        case 26:
        case 29: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
        // 34 and 37 are the packed and single forms for field 4.
        case 34:
        case 37: {
          rotation_.AddEntriesFrom(input, _repeated_rotation_codec);
          break;
        }
      }
    }
  }
}

#endregion


#endregion Designer generated code
