/*
 * Holds one frame as a protobuf message with an optional int32 IndexId and two nested messages,
 * ActionInfo and MoveInfo. MergeFrom(CodedInputStream) parses tags into the fields, and WriteTo
 * and CalculateSize produce the matching wire bytes and byte count. IndexId's presence lives in a
 * bit of _hasBits0, while each nested message counts as present when it is non-null. Fields this
 * type does not recognise are kept in _unknownFields, so they survive a parse, copy or merge and
 * are written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class FrameMsg : pb::IMessage<FrameMsg>  {
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit value 1 records whether IndexId has been set; no other bit is used here.
  /// </summary>
  private int _hasBits0;

  private static readonly int IndexIdDefaultValue = 0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FrameMsg> Parser { get { return _parser; } }
  private static readonly pb::MessageParser<FrameMsg> _parser = new pb::MessageParser<FrameMsg>(() => new FrameMsg());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor { get { return MyReflection.Descriptor.MessageTypes[1]; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor { get { return Descriptor; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameMsg() { }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameMsg(FrameMsg other) : this() {
    // Copying the presence bits keeps HasIndexId true on the copy, even when the copied value is
    // 0.
    _hasBits0 = other._hasBits0;
    indexId_ = other.indexId_;
    // Nested messages are cloned, so editing the copy's ActionInfo or MoveInfo leaves the source
    // untouched.
    actionInfo_ = other.actionInfo_ != null ? other.actionInfo_.Clone() : null;
    moveInfo_ = other.moveInfo_ != null ? other.moveInfo_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameMsg Clone() {
    return new FrameMsg(this);
  }

  /// <summary>Field number for the "IndexId" field.</summary>
  public const int IndexIdFieldNumber = 1;
  private int indexId_;
  /// <summary>
  ///帧index Id
  /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IndexId {
    // After ClearIndexId, indexId_ still holds its old value, but the getter hides it and returns
    // 0.
    get { if ((_hasBits0 & 1) != 0) { return indexId_; } else { return IndexIdDefaultValue; } }
    set {
      // Setting any value, even 0, marks the field present, so WriteTo emits it.
      _hasBits0 |= 1;
      indexId_ = value;
    }
  }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasIndexId {
    get { return (_hasBits0 & 1) != 0; }
  }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearIndexId() {
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "ActionInfo" field.</summary>
  public const int ActionInfoFieldNumber = 2;
  private ActionInfo actionInfo_;
  /// <summary>
  ///行动
  /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ActionInfo ActionInfo {
    get { return actionInfo_; }
    set {
      // Presence of a nested message is its nullness, so assigning null removes it from the
      // output.
      actionInfo_ = value;
    }
  }

  /// <summary>Field number for the "MoveInfo" field.</summary>
  public const int MoveInfoFieldNumber = 3;
  private MoveInfo moveInfo_;
  /// <summary>
  ///移动
  /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MoveInfo MoveInfo {
    get { return moveInfo_; }
    set {
      moveInfo_ = value;
    }
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as FrameMsg);
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FrameMsg other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // An unset IndexId and one set to 0 both read as 0, so this check treats them as equal.
    if (IndexId != other.IndexId) return false;
    if (!object.Equals(ActionInfo, other.ActionInfo)) return false;
    if (!object.Equals(MoveInfo, other.MoveInfo)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Each field is mixed in only when present, so an absent field leaves the hash unchanged.
    if (HasIndexId) hash ^= IndexId.GetHashCode();
    if (actionInfo_ != null) hash ^= ActionInfo.GetHashCode();
    if (moveInfo_ != null) hash ^= MoveInfo.GetHashCode();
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
    if (HasIndexId) {
      // Tag 8 is field 1 shifted left by 3 with wire type 0 (varint).
      output.WriteRawTag(8);
      output.WriteInt32(IndexId);
    }
    if (actionInfo_ != null) {
      // Tag 18 is field 2 with wire type 2 (length-delimited); tag 26 below is field 3 with the
      // same wire type.
      output.WriteRawTag(18);
      output.WriteMessage(ActionInfo);
    }
    if (moveInfo_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(MoveInfo);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasIndexId) {
      // The leading 1 counts the tag byte, since tags 8, 18 and 26 are each below 128 and fit in
      // one varint byte.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IndexId);
    }
    if (actionInfo_ != null) {
      // ComputeMessageSize counts the length prefix as well as the nested message's bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
    }
    if (moveInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MoveInfo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FrameMsg other) {
    if (other == null) {
      return;
    }
    if (other.HasIndexId) {
      IndexId = other.IndexId;
    }
    // Nested messages are merged field by field, not replaced, so fields unset in other keep their
    // current values.
    if (other.actionInfo_ != null) {
      if (actionInfo_ == null) {
        ActionInfo = new ActionInfo();
      }
      ActionInfo.MergeFrom(other.ActionInfo);
    }
    if (other.moveInfo_ != null) {
      if (moveInfo_ == null) {
        MoveInfo = new MoveInfo();
      }
      MoveInfo.MergeFrom(other.MoveInfo);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched exactly, including a known field number with an unexpected wire
          // type, is stored as an unknown field.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          IndexId = input.ReadInt32();
          break;
        }
        case 18: {
          // If the field appears more than once, later occurrences merge into the existing
          // instance.
          if (actionInfo_ == null) {
            ActionInfo = new ActionInfo();
          }
          input.ReadMessage(ActionInfo);
          break;
        }
        case 26: {
          if (moveInfo_ == null) {
            MoveInfo = new MoveInfo();
          }
          input.ReadMessage(MoveInfo);
          break;
        }
      }
    }
  }

}

#endregion
