/*
 * Holds an optional user id, an optional event type and a list of 64-bit numbers, and converts
 * them to and from the protobuf wire format. Presence bits in `_hasBits0` track the two single
 * fields; the list has no bit, and an empty list counts as absent. `WriteTo` and `CalculateSize`
 * must cover the same fields in the same way. `MergeFrom(SignificantInfo)` overwrites the single
 * fields that are present in the other message and appends its list. `MergeFrom(CodedInputStream)`
 * reads tags until the input ends and keeps any unknown ones in `_unknownFields` so they can be
 * written again.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed partial class SignificantInfo : pb::IMessage<SignificantInfo>
    , global::System.IEquatable<SignificantInfo>, pb::IDeepCloneable<SignificantInfo> {
  private static readonly pb::MessageParser<SignificantInfo> _parser = new pb::MessageParser<SignificantInfo>(() => new SignificantInfo());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 marks `UsersId` as set and bit 2 marks `EventType`. Each getter falls back to its
  /// default when its bit is clear.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SignificantInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return MyReflection.Descriptor.MessageTypes[7]; }
  }

  /// <summary>Field number for the "usersId" field.</summary>
  public const int UsersIdFieldNumber = 1;
  private long usersId_;
  private static readonly long UsersIdDefaultValue = 0L;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long UsersId {
    get { if ((_hasBits0 & 1) != 0) { return usersId_; } else { return UsersIdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      usersId_ = value;
    }
  }
  /// <summary>Gets whether the "usersId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasUsersId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "usersId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearUsersId() {
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "eventType" field.</summary>
  public const int EventTypeFieldNumber = 2;
  private global::SignificantInfo.Types.SignificantEventType eventType_;
  /// <summary>
  /// `AddGold` is returned when `EventType` is unset, so an unset field and an explicit `AddGold`
  /// read the same.
  /// </summary>
  private static readonly global::SignificantInfo.Types.SignificantEventType EventTypeDefaultValue = global::SignificantInfo.Types.SignificantEventType.AddGold;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SignificantInfo.Types.SignificantEventType EventType {
    get { if ((_hasBits0 & 2) != 0) { return eventType_; } else { return EventTypeDefaultValue; } }
    set {
      _hasBits0 |= 2;
      eventType_ = value;
    }
  }
  /// <summary>Gets whether the "eventType" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasEventType {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "eventType" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearEventType() {
    _hasBits0 &= ~2;
  }
  /// <summary>Field number for the "targetList" field.</summary>
  public const int TargetListFieldNumber = 3;
  /// <summary>
  /// Tag 24 is field 3 with wire type 0, so `WriteTo` gives each element its own tag instead of
  /// packing the list.
  /// </summary>
  private static readonly pb::FieldCodec<long> _repeated_targetList_codec
      = pb::FieldCodec.ForInt64(24);
  /// <summary>
  /// The list is created once and edited in place by callers. Only the copy constructor gives a
  /// message a different list, and it does so by cloning.
  /// </summary>
  private readonly pbc::RepeatedField<long> targetList_ = new pbc::RepeatedField<long>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<long> TargetList {
    get { return targetList_; }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SignificantInfo() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SignificantInfo(SignificantInfo other) : this() {
    _hasBits0 = other._hasBits0;
    usersId_ = other.usersId_;
    eventType_ = other.eventType_;
    // Cloning the list keeps the copy's elements separate from the source, so adding to one does
    // not change the other.
    targetList_ = other.targetList_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SignificantInfo Clone() {
    return new SignificantInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SignificantInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SignificantInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UsersId != other.UsersId) return false;
    if (EventType != other.EventType) return false;
    // The lists are compared element by element, in order, so `[1,2]` and `[2,1]` are not equal.
    if(!targetList_.Equals(other.targetList_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasUsersId) hash ^= UsersId.GetHashCode();
    if (HasEventType) hash ^= EventType.GetHashCode();
    // The list's hash is always mixed in, even when the list is empty, because there is no
    // presence bit for it.
    hash ^= targetList_.GetHashCode();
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
    if (HasUsersId) {
      // Tag 8 is field 1 as a varint, and tag 16 below is field 2 as a varint.
      output.WriteRawTag(8);
      output.WriteInt64(UsersId);
    }
    if (HasEventType) {
      output.WriteRawTag(16);
      output.WriteEnum((int) EventType);
    }
    // An empty list writes no bytes.
    targetList_.WriteTo(output, _repeated_targetList_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasUsersId) {
      // The size is one tag byte plus the varint length. For example, a `UsersId` of 300 takes 1 +
      // 2 = 3 bytes, while a negative id takes 1 + 10 = 11 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(UsersId);
    }
    if (HasEventType) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EventType);
    }
    size += targetList_.CalculateSize(_repeated_targetList_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SignificantInfo other) {
    if (other == null) {
      return;
    }
    if (other.HasUsersId) {
      UsersId = other.UsersId;
    }
    if (other.HasEventType) {
      EventType = other.EventType;
    }
    // The other message's list is appended rather than replacing this one. Merging `[1,2]` into
    // `[3]` gives `[3,1,2]`.
    targetList_.Add(other.targetList_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UsersId = input.ReadInt64();
          break;
        }
        case 16: {
          EventType = (global::SignificantInfo.Types.SignificantEventType) input.ReadEnum();
          break;
        }
        // Tag 26 is field 3 in packed form (wire type 2) and tag 24 is the unpacked form.
        // `AddEntriesFrom` accepts both, so either encoding parses into the same list.
        case 26:
        case 24: {
          targetList_.AddEntriesFrom(input, _repeated_targetList_codec);
          break;
        }
      }
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static partial class Types {
    /// <summary>
    /// These numbers are the values sent on the wire. 0 (`AddGold`) also serves as the default when
    /// the field is unset.
    /// </summary>
    public enum SignificantEventType {
      [pbr::OriginalName("AddGold")] AddGold = 0,
      [pbr::OriginalName("Kill")] Kill = 1,
    }
  }
}
#endregion

#endregion Designer generated code
