/*
 * Holds one player record of up to four optional integer-valued fields (UserId, IndexId, Status,
 * Role) plus an integer list (Position), and converts it to and from the protobuf wire format.
 * Presence of the four scalar fields is tracked in one bit mask, which the getters, Has/Clear
 * members, equality, hashing, sizing, writing and merging all consult. CalculateSize and WriteTo
 * walk the fields in the same order so that the computed size matches the bytes written. Parsing
 * goes through MergeFrom(CodedInputStream), which sets fields through their setters so the
 * presence bits stay correct.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class AIRunawayPlayer : pb::IMessage<AIRunawayPlayer>
{
  /// <summary>
  /// Shared parser that builds an empty instance and then fills it from input through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<AIRunawayPlayer> _parser = new pb::MessageParser<AIRunawayPlayer>(() => new AIRunawayPlayer());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Presence mask with bit 1 for UserId, 2 for IndexId, 4 for Status and 8 for Role; a field
  /// counts as set only while its bit is on.
  /// </summary>
  private int _hasBits0;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AIRunawayPlayer> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Picks this message's descriptor by its position in the shared file descriptor's message
    // list, so the index must track that list's order.
    get { return global::MyReflection.Descriptor.MessageTypes[21]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayPlayer() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayPlayer(AIRunawayPlayer other) : this() {
    // Copying the mask keeps which fields count as set; the position list is cloned so the copy
    // and the source do not share one list.
    _hasBits0 = other._hasBits0;
    userId_ = other.userId_;
    indexId_ = other.indexId_;
    status_ = other.status_;
    role_ = other.role_;
    position_ = other.position_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayPlayer Clone() {
    return new AIRunawayPlayer(this);
  }

  /// <summary>Field number for the "UserId" field.</summary>
  public const int UserIdFieldNumber = 1;
  private readonly static int UserIdDefaultValue = 0;

  private int userId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserId {
    // When bit 1 is clear the getter returns the default even if userId_ holds an older value:
    // after UserId = 5 and then ClearUserId(), UserId reads 0.
    get { if ((_hasBits0 & 1) != 0) { return userId_; } else { return UserIdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      userId_ = value;
    }
  }
  /// <summary>Gets whether the "UserId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasUserId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "UserId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearUserId() {
    // Only the presence bit is cleared; userId_ keeps its old value, which the getter hides until
    // the next set.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "IndexId" field.</summary>
  public const int IndexIdFieldNumber = 2;
  private readonly static int IndexIdDefaultValue = 0;

  private int indexId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IndexId {
    get { if ((_hasBits0 & 2) != 0) { return indexId_; } else { return IndexIdDefaultValue; } }
    set {
      _hasBits0 |= 2;
      indexId_ = value;
    }
  }
  /// <summary>Gets whether the "IndexId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasIndexId {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "IndexId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearIndexId() {
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "Status" field.</summary>
  public const int StatusFieldNumber = 3;
  private readonly static int StatusDefaultValue = 0;

  private int status_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Status {
    get { if ((_hasBits0 & 4) != 0) { return status_; } else { return StatusDefaultValue; } }
    set {
      _hasBits0 |= 4;
      status_ = value;
    }
  }
  /// <summary>Gets whether the "Status" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasStatus {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "Status" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearStatus() {
    _hasBits0 &= ~4;
  }

  /// <summary>Field number for the "Role" field.</summary>
  public const int RoleFieldNumber = 4;
  /// <summary>
  /// An unset Role reads as Normal, which is 1, not as the zero value of the enum.
  /// </summary>
  private readonly static global::AIRunawayPlayer.Types.RoleType RoleDefaultValue = global::AIRunawayPlayer.Types.RoleType.Normal;

  private global::AIRunawayPlayer.Types.RoleType role_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AIRunawayPlayer.Types.RoleType Role {
    get { if ((_hasBits0 & 8) != 0) { return role_; } else { return RoleDefaultValue; } }
    set {
      _hasBits0 |= 8;
      role_ = value;
    }
  }
  /// <summary>Gets whether the "Role" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRole {
    get { return (_hasBits0 & 8) != 0; }
  }
  /// <summary>Clears the value of the "Role" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRole() {
    _hasBits0 &= ~8;
  }

  /// <summary>Field number for the "Position" field.</summary>
  public const int PositionFieldNumber = 5;
  /// <summary>
  /// Codec for the position list; tag 40 is field 5 with varint wire type, so WriteTo emits one tag
  /// per element rather than a packed block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_position_codec
      = pb::FieldCodec.ForInt32(40);
  private readonly pbc::RepeatedField<int> position_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Position {
    get { return position_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AIRunawayPlayer);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AIRunawayPlayer other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Scalars are compared through their getters, so an unset field and one explicitly set to its
    // default compare equal.
    if (UserId != other.UserId) return false;
    if (IndexId != other.IndexId) return false;
    if (Status != other.Status) return false;
    if (Role != other.Role) return false;
    if(!position_.Equals(other.position_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only fields whose presence bit is on contribute to the hash; the list and any unknown fields
    // are always mixed in.
    if (HasUserId) hash ^= UserId.GetHashCode();
    if (HasIndexId) hash ^= IndexId.GetHashCode();
    if (HasStatus) hash ^= Status.GetHashCode();
    if (HasRole) hash ^= Role.GetHashCode();
    hash ^= position_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each tag is the field number shifted left by three with wire type 0, so fields 1 to 4 use
    // tags 8, 16, 24 and 32; fields are written in field-number order.
    if (HasUserId) {
      output.WriteRawTag(8);
      output.WriteInt32(UserId);
    }
    if (HasIndexId) {
      output.WriteRawTag(16);
      output.WriteInt32(IndexId);
    }
    if (HasStatus) {
      output.WriteRawTag(24);
      output.WriteInt32(Status);
    }
    if (HasRole) {
      output.WriteRawTag(32);
      output.WriteEnum((int) Role);
    }
    // Writes nothing for an empty list; otherwise each element gets its own tag 40 and varint.
    position_.WriteTo(output, _repeated_position_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasUserId) {
      // One byte for the tag plus the varint length: UserId 300 gives 1 + 2 = 3 bytes, while a
      // negative value takes 1 + 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
    }
    if (HasIndexId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IndexId);
    }
    if (HasStatus) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
    }
    if (HasRole) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Role);
    }
    size += position_.CalculateSize(_repeated_position_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AIRunawayPlayer other) {
    // Merging null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only fields set on the source overwrite this message; unset ones leave the current values
    // and presence bits alone.
    if (other.HasUserId) {
      UserId = other.UserId;
    }
    if (other.HasIndexId) {
      IndexId = other.IndexId;
    }
    if (other.HasStatus) {
      Status = other.Status;
    }
    if (other.HasRole) {
      Role = other.Role;
    }
    // Positions are appended rather than replaced: [1, 2] merged with [3] gives [1, 2, 3].
    position_.Add(other.position_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; a later occurrence of the
    // same scalar field overwrites the earlier one.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognised tags are kept as unknown fields so WriteTo emits them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UserId = input.ReadInt32();
          break;
        }
        case 16: {
          IndexId = input.ReadInt32();
          break;
        }
        case 24: {
          Status = input.ReadInt32();
          break;
        }
        case 32: {
          // The number is cast straight to the enum, so values other than 1 and 2 are stored as
          // they arrive.
          Role = (global::AIRunawayPlayer.Types.RoleType) input.ReadEnum();
          break;
        }
        // Tag 42 is field 5 in packed, length-delimited form and tag 40 is a single unpacked
        // element; AddEntriesFrom accepts both.
        case 42:
        case 40: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the AIRunawayPlayer message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// The enum has no member with value 0, which is why Role reports presence through its bit
    /// rather than through a zero check.
    /// </summary>
    public enum RoleType {
      [pbr::OriginalName("Normal")] Normal = 1,
      [pbr::OriginalName("Monster")] Monster = 2,
    }

  }
  #endregion

}
#endregion
#endregion
