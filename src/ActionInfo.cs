/*
 * Holds a single optional action enum and converts it to and from the protobuf wire format. A
 * presence bit in `_hasBits0` records whether the field was set, and that bit decides what
 * `WriteTo`, `CalculateSize`, `MergeFrom` and `GetHashCode` include. `MergeFrom(CodedInputStream)`
 * reads tags until the input ends. Tags it does not recognise go into `_unknownFields`, and
 * `WriteTo` writes them back out, so they survive a read and re-write. The copy constructor backs
 * `Clone`, which gives a copy that is independent of the source.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed partial class ActionInfo : pb::IMessage<ActionInfo>
    , global::System.IEquatable<ActionInfo>, pb::IDeepCloneable<ActionInfo> {
  private static readonly pb::MessageParser<ActionInfo> _parser = new pb::MessageParser<ActionInfo>(() => new ActionInfo());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 marks `ActionType` as set. Clearing the bit hides the stored value without erasing it.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ActionInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return MyReflection.Descriptor.MessageTypes[6]; }
  }

  /// <summary>Field number for the "ActionType" field.</summary>
  public const int ActionTypeFieldNumber = 1;
  private global::ActionInfo.Types.ActionType actionType_;
  private static readonly global::ActionInfo.Types.ActionType ActionTypeDefaultValue = global::ActionInfo.Types.ActionType.Idle;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ActionInfo.Types.ActionType ActionType {
    // When the field is unset, the getter returns `Idle`. Through this property, an unset field
    // and an explicit `Idle` look the same; only `HasActionType` and the serialized bytes tell
    // them apart.
    get { if ((_hasBits0 & 1) != 0) { return actionType_; } else { return ActionTypeDefaultValue; } }
    set {
      _hasBits0 |= 1;
      actionType_ = value;
    }
  }
  /// <summary>Gets whether the "ActionType" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasActionType {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "ActionType" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearActionType() {
    // `actionType_` keeps its old value, but the getter ignores it until the setter sets bit 1
    // again.
    _hasBits0 &= ~1;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ActionInfo() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ActionInfo(ActionInfo other) : this() {
    // The presence bits are copied along with the value, so a copy of an unset message stays
    // unset. The unknown fields are cloned so that changing the copy leaves the source alone.
    _hasBits0 = other._hasBits0;
    actionType_ = other.actionType_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ActionInfo Clone() {
    return new ActionInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ActionInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ActionInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The comparison goes through the getter, so an unset field and an explicit `Idle` compare
    // equal.
    if (ActionType != other.ActionType) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Equal messages stay consistent with this hash. `Idle` is 0, so an explicit `Idle` gives 1 ^
    // 0 = 1, the same as the unset hash of 1.
    if (HasActionType) hash ^= ActionType.GetHashCode();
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
    if (HasActionType) {
      // Tag 8 is field number 1 shifted left by 3, combined with wire type 0 (varint). An explicit
      // `Idle` is written, while an unset field writes nothing.
      output.WriteRawTag(8);
      output.WriteEnum((int) ActionType);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasActionType) {
      // The size is one byte for the tag plus the varint size of the enum. For example, `Attack`
      // (1) takes 1 + 1 = 2 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ActionType);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ActionInfo other) {
    if (other == null) {
      return;
    }
    if (other.HasActionType) {
      // Only fields present in `other` overwrite this message, so merging an unset field keeps the
      // current value.
      ActionType = other.ActionType;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // `ReadTag` returns 0 when the input ends, which stops the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised fields are kept here rather than dropped, so `WriteTo` emits them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The number read is cast straight to the enum. A number with no listed name is stored
          // as that number and written back unchanged.
          ActionType = (global::ActionInfo.Types.ActionType) input.ReadEnum();
          break;
        }
      }
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static partial class Types {
    /// <summary>
    /// These numbers are what goes on the wire. Renumbering a member changes how data already
    /// written by this code is read.
    /// </summary>
    public enum ActionType {
      [pbr::OriginalName("Idle")] Idle = 0,
      [pbr::OriginalName("Attack")] Attack = 1,
      [pbr::OriginalName("ReadyIdle")] ReadyIdle = 2,
      [pbr::OriginalName("ReadyLeft")] ReadyLeft = 3,
      [pbr::OriginalName("ReadyRight")] ReadyRight = 4,
      [pbr::OriginalName("ReadyUp")] ReadyUp = 5,
      [pbr::OriginalName("ReadyDown")] ReadyDown = 6,
      [pbr::OriginalName("Run")] Run = 7,
      [pbr::OriginalName("Thaw")] Thaw = 8,
      [pbr::OriginalName("Icebound")] Icebound = 9,
      [pbr::OriginalName("Unfreeze")] Unfreeze = 10,
      [pbr::OriginalName("Shapeshifting")] Shapeshifting = 11,
      [pbr::OriginalName("HugWomanBear")] HugWomanBear = 12,
      [pbr::OriginalName("HugManBear")] HugManBear = 13,
      [pbr::OriginalName("HugWomanInitiator")] HugWomanInitiator = 14,
      [pbr::OriginalName("HugManInitiator")] HugManInitiator = 15,
      [pbr::OriginalName("HugFinish")] HugFinish = 16,
      [pbr::OriginalName("HugFailIdle")] HugFailIdle = 17,
      [pbr::OriginalName("HugFailRun")] HugFailRun = 18,
      [pbr::OriginalName("RunningStart")] RunningStart = 19,
      [pbr::OriginalName("RunningLoop")] RunningLoop = 20,
      [pbr::OriginalName("KillEnter")] KillEnter = 21,
      [pbr::OriginalName("KillEnterLoop")] KillEnterLoop = 22,
      [pbr::OriginalName("KillLoop")] KillLoop = 23,
      [pbr::OriginalName("FailAttack")] FailAttack = 24,
      [pbr::OriginalName("Beaten")] Beaten = 25,
      [pbr::OriginalName("HugFail")] HugFail = 26,
      [pbr::OriginalName("HugManIdle")] HugManIdle = 27,
      [pbr::OriginalName("HugManMan")] HugManMan = 28,
      [pbr::OriginalName("HugManWoman")] HugManWoman = 29,
      [pbr::OriginalName("HugManSuccess")] HugManSuccess = 30,
      [pbr::OriginalName("HugManFail")] HugManFail = 31,
      [pbr::OriginalName("HugWomanSuccess")] HugWomanSuccess = 32,
      [pbr::OriginalName("HugWomanFail")] HugWomanFail = 33,
    }
  }
}
#endregion

#endregion Designer generated code
