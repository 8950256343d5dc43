/*
 * Protobuf messages for the my.proto schema, built on Google.Protobuf. Parsing runs Parser, which
 * creates an empty instance and then calls MergeFrom(CodedInputStream); that method reads tags
 * until the input ends. Writing sizes the message with CalculateSize, then WriteTo emits the known
 * fields in field-number order followed by any preserved unknown fields. Scalar fields record
 * presence either as bits in _hasBits0 or by being non-null. Repeated fields are never null and
 * are appended to on merge.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

// The messages of my.proto that no other file holds, written in the pattern of the generated ones;
// each takes its descriptor by position from MyReflection.Descriptor.MessageTypes.

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///出生点：位置、朝向、模型朝向（放大后的整数）
/// </summary>
public sealed partial class BirthInfo : pb::IMessage<BirthInfo>
    , global::System.IEquatable<BirthInfo>, pb::IDeepCloneable<BirthInfo> {
  /// <summary>
  /// The parser's factory makes a fresh empty BirthInfo for every parse, so Parser.ParseFrom always
  /// returns a new object and never fills an existing one.
  /// </summary>
  private static readonly pb::MessageParser<BirthInfo> _parser = new pb::MessageParser<BirthInfo>(() => new BirthInfo());
  /// <summary>
  /// Holds fields whose tags this class does not handle. It stays null until one is read or merged,
  /// and WriteTo writes it back out, so parsing and then writing keeps those fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// This attribute makes the debugger step over these members rather than into them. It changes
  /// nothing at run time.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<BirthInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 must match this message's position in the MessageTypes list. If that order changes,
    // ToString and reflection describe this message with another message's fields.
    get { return global::MyReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public BirthInfo() {
    // OnConstruction is a partial hook for another part of this class. When no part implements it,
    // the call does nothing.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public BirthInfo(BirthInfo other) : this() {
    // Clone on each repeated field copies the list, so editing the copy's Position never changes
    // the source. Unknown fields are cloned as well, not shared.
    position_ = other.position_.Clone();
    rotation_ = other.rotation_.Clone();
    modelRotation_ = other.modelRotation_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public BirthInfo Clone() {
    return new BirthInfo(this);
  }

  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 1;
  /// <summary>
  /// Tag 8 is field 1 with the varint wire type, so WriteTo writes each element with its own tag
  /// (unpacked) rather than as one length-prefixed block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_position_codec
      = pb::FieldCodec.ForInt32(8);
  private readonly pbc::RepeatedField<int> position_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Position {
    get { return position_; }
  }

  /// <summary>Field number for the "rotation" field.</summary>
  public const int RotationFieldNumber = 2;
  private static readonly pb::FieldCodec<int> _repeated_rotation_codec
      = pb::FieldCodec.ForInt32(16);
  private readonly pbc::RepeatedField<int> rotation_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Rotation {
    get { return rotation_; }
  }

  /// <summary>Field number for the "modelRotation" field.</summary>
  public const int ModelRotationFieldNumber = 3;
  private static readonly pb::FieldCodec<int> _repeated_modelRotation_codec
      = pb::FieldCodec.ForInt32(24);
  private readonly pbc::RepeatedField<int> modelRotation_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> ModelRotation {
    get { return modelRotation_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as BirthInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(BirthInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField.Equals compares element by element in order, so [1, 2] and [2, 1] are unequal.
    if(!position_.Equals(other.position_)) return false;
    if(!rotation_.Equals(other.rotation_)) return false;
    if(!modelRotation_.Equals(other.modelRotation_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each part. Equal lists give equal hashes, which keeps GetHashCode
    // consistent with Equals.
    int hash = 1;
    hash ^= position_.GetHashCode();
    hash ^= rotation_.GetHashCode();
    hash ^= modelRotation_.GetHashCode();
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
    // Fields are written in field-number order 1, 2, 3. An empty repeated field writes nothing at
    // all, not even a tag.
    position_.WriteTo(output, _repeated_position_codec);
    rotation_.WriteTo(output, _repeated_rotation_codec);
    modelRotation_.WriteTo(output, _repeated_modelRotation_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Each unpacked element costs one tag byte plus its varint. Position [100, 200] gives (1+1) +
    // (1+2) = 5 bytes, because 200 needs two varint bytes.
    size += position_.CalculateSize(_repeated_position_codec);
    size += rotation_.CalculateSize(_repeated_rotation_codec);
    size += modelRotation_.CalculateSize(_repeated_modelRotation_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(BirthInfo other) {
    if (other == null) {
      return;
    }
    // Merging appends rather than replaces: Position [1, 2] merged with [3] becomes [1, 2, 3], and
    // nothing is deduplicated.
    position_.Add(other.position_);
    rotation_.Add(other.rotation_);
    modelRotation_.Add(other.modelRotation_);
    // Unknown fields from other are added to this object's set. With nothing on the other side,
    // the current set is kept as is.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Any tag not listed below
    // goes to the unknown-field set instead of being dropped.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Tag 10 is field 1 as a length-delimited packed block, and tag 8 is a single unpacked
        // varint. AddEntriesFrom handles both, so either encoding of the list parses into
        // Position.
        case 10:
        case 8: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
        case 18:
        case 16: {
          rotation_.AddEntriesFrom(input, _repeated_rotation_codec);
          break;
        }
        // The same two encodings apply to field 3: 26 for a packed block and 24 for one unpacked
        // value. Both append to ModelRotation.
        case 26:
        case 24: {
          modelRotation_.AddEntriesFrom(input, _repeated_modelRotation_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///移动：方向、摇杆方向、触摸板方向（放大后的整数）
/// </summary>
public sealed partial class MoveInfo : pb::IMessage<MoveInfo>
    , global::System.IEquatable<MoveInfo>, pb::IDeepCloneable<MoveInfo> {
  /// <summary>
  /// MoveInfo has the same shape as BirthInfo: three repeated int32 fields numbered 1 to 3 with the
  /// same tags. Only the names and the descriptor index differ, so bytes of one parse as the other.
  /// </summary>
  private static readonly pb::MessageParser<MoveInfo> _parser = new pb::MessageParser<MoveInfo>(() => new MoveInfo());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MoveInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 5 must match this message's position in the MessageTypes list, just as BirthInfo's
    // index must match its own.
    get { return global::MyReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MoveInfo() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MoveInfo(MoveInfo other) : this() {
    // Each list is copied on its own, so the copy shares no RepeatedField with the source.
    // Clearing Direction on the copy leaves the original intact.
    direction_ = other.direction_.Clone();
    joystickDirection_ = other.joystickDirection_.Clone();
    touchPadDirection_ = other.touchPadDirection_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MoveInfo Clone() {
    return new MoveInfo(this);
  }

  /// <summary>Field number for the "direction" field.</summary>
  public const int DirectionFieldNumber = 1;
  /// <summary>
  /// Tag 8 makes Direction write unpacked, one tag per element. Reading still accepts the packed
  /// tag 10 as well.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_direction_codec
      = pb::FieldCodec.ForInt32(8);
  private readonly pbc::RepeatedField<int> direction_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Direction {
    get { return direction_; }
  }

  /// <summary>Field number for the "joystickDirection" field.</summary>
  public const int JoystickDirectionFieldNumber = 2;
  private static readonly pb::FieldCodec<int> _repeated_joystickDirection_codec
      = pb::FieldCodec.ForInt32(16);
  private readonly pbc::RepeatedField<int> joystickDirection_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> JoystickDirection {
    get { return joystickDirection_; }
  }

  /// <summary>Field number for the "touchPadDirection" field.</summary>
  public const int TouchPadDirectionFieldNumber = 3;
  private static readonly pb::FieldCodec<int> _repeated_touchPadDirection_codec
      = pb::FieldCodec.ForInt32(24);
  private readonly pbc::RepeatedField<int> touchPadDirection_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> TouchPadDirection {
    get { return touchPadDirection_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as MoveInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MoveInfo other) {
    // A null argument is never equal. The same reference returns true at once, before any list is
    // compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if(!direction_.Equals(other.direction_)) return false;
    if(!joystickDirection_.Equals(other.joystickDirection_)) return false;
    if(!touchPadDirection_.Equals(other.touchPadDirection_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // XOR of the list hashes means two different messages can share a hash. Equals still decides
    // equality.
    hash ^= direction_.GetHashCode();
    hash ^= joystickDirection_.GetHashCode();
    hash ^= touchPadDirection_.GetHashCode();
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
    // A message with all three lists empty and no unknown fields writes zero bytes.
    direction_.WriteTo(output, _repeated_direction_codec);
    joystickDirection_.WriteTo(output, _repeated_joystickDirection_codec);
    touchPadDirection_.WriteTo(output, _repeated_touchPadDirection_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += direction_.CalculateSize(_repeated_direction_codec);
    size += joystickDirection_.CalculateSize(_repeated_joystickDirection_codec);
    size += touchPadDirection_.CalculateSize(_repeated_touchPadDirection_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MoveInfo other) {
    if (other == null) {
      return;
    }
    // Lists from other go after this object's entries: JoystickDirection [5] merged with [6, 7]
    // yields [5, 6, 7].
    direction_.Add(other.direction_);
    joystickDirection_.Add(other.joystickDirection_);
    touchPadDirection_.Add(other.touchPadDirection_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop ends only when ReadTag returns 0 at the end of input. Every tag is either stored or
    // kept as an unknown field.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Tag 10 is the packed form of field 1 and tag 8 the unpacked form. Both feed the same
        // list.
        case 10:
        case 8: {
          direction_.AddEntriesFrom(input, _repeated_direction_codec);
          break;
        }
        case 18:
        case 16: {
          joystickDirection_.AddEntriesFrom(input, _repeated_joystickDirection_codec);
          break;
        }
        case 26:
        case 24: {
          touchPadDirection_.AddEntriesFrom(input, _repeated_touchPadDirection_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///错误提示：错误码与原因
/// </summary>
public sealed partial class ErrorTip : pb::IMessage<ErrorTip>
    , global::System.IEquatable<ErrorTip>, pb::IDeepCloneable<ErrorTip> {
  private static readonly pb::MessageParser<ErrorTip> _parser = new pb::MessageParser<ErrorTip>(() => new ErrorTip());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 of _hasBits0 marks Code as present. Reason tracks presence by being non-null instead,
  /// since a string reference can be null.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ErrorTip> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 8 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ErrorTip() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ErrorTip(ErrorTip other) : this() {
    // Copying the presence bits along with the values keeps HasCode the same in the copy. Strings
    // are immutable, so sharing reason_ is enough.
    _hasBits0 = other._hasBits0;
    code_ = other.code_;
    reason_ = other.reason_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ErrorTip Clone() {
    return new ErrorTip(this);
  }

  /// <summary>Field number for the "code" field.</summary>
  public const int CodeFieldNumber = 1;
  private readonly static int CodeDefaultValue = 0;

  private int code_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Code {
    // When bit 1 is clear, the getter returns CodeDefaultValue (0) whatever code_ holds, so
    // ClearCode does not need to reset code_.
    get { if ((_hasBits0 & 1) != 0) { return code_; } else { return CodeDefaultValue; } }
    set {
      // Any assignment sets the bit, including 0. So Code = 0 makes HasCode true, and the field is
      // then written to the wire.
      _hasBits0 |= 1;
      code_ = value;
    }
  }
  /// <summary>Gets whether the "code" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasCode {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "code" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearCode() {
    // Clears only bit 1, so _hasBits0 goes from 1 to 0. code_ keeps its old value, but the getter
    // masks it.
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "reason" field.</summary>
  public const int ReasonFieldNumber = 2;
  private readonly static string ReasonDefaultValue = "";

  private string reason_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Reason {
    // An unset Reason reads as the empty string, so callers never get null from this property.
    get { return reason_ ?? ReasonDefaultValue; }
    set {
      // Null is rejected with ArgumentNullException. ClearReason is the only way to make the field
      // absent again.
      reason_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "reason" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasReason {
    get { return reason_ != null; }
  }
  /// <summary>Clears the value of the "reason" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearReason() {
    reason_ = null;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ErrorTip);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ErrorTip other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The comparison goes through the properties, so an unset Code equals a Code set to 0, and an
    // unset Reason equals an empty one.
    if (Code != other.Code) return false;
    if (Reason != other.Reason) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only present fields enter the hash. With Code set to 5 and no Reason, the result is 1 ^ 5 =
    // 4, since int.GetHashCode returns the value itself.
    if (HasCode) hash ^= Code.GetHashCode();
    if (HasReason) hash ^= Reason.GetHashCode();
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
    // Tag 8 is field 1 as a varint and tag 18 is field 2 as length-delimited. Absent fields are
    // skipped entirely, so an empty ErrorTip writes nothing.
    if (HasCode) {
      output.WriteRawTag(8);
      output.WriteInt32(Code);
    }
    if (HasReason) {
      output.WriteRawTag(18);
      output.WriteString(Reason);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasCode) {
      // One tag byte plus the varint size. Code 1 with Reason "ab" gives (1+1) + (1+1+2) = 6
      // bytes, where the string counts its one-byte length prefix. A negative Code takes 10 varint
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Code);
    }
    if (HasReason) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Reason);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ErrorTip other) {
    if (other == null) {
      return;
    }
    // Only fields present in other overwrite this one. Absent fields leave the current values and
    // their presence bits untouched.
    if (other.HasCode) {
      Code = other.Code;
    }
    if (other.HasReason) {
      Reason = other.Reason;
    }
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
        // If tag 8 occurs more than once in the stream, each read overwrites the last, so the
        // final occurrence wins.
        case 8: {
          Code = input.ReadInt32();
          break;
        }
        case 18: {
          Reason = input.ReadString();
          break;
        }
      }
    }
  }

}

/// <summary>
///只带一段字节的消息（描述里叫 JcnBytes）
/// </summary>
public sealed partial class NorrovelBytes : pb::IMessage<NorrovelBytes>
    , global::System.IEquatable<NorrovelBytes>, pb::IDeepCloneable<NorrovelBytes> {
  private static readonly pb::MessageParser<NorrovelBytes> _parser = new pb::MessageParser<NorrovelBytes>(() => new NorrovelBytes());
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<NorrovelBytes> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 9 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[9]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelBytes() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelBytes(NorrovelBytes other) : this() {
    _hasBits0 = other._hasBits0;
    // ByteString is immutable, so the copy can share the same instance without a later change in
    // one reaching the other.
    data_ = other.data_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelBytes Clone() {
    return new NorrovelBytes(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private readonly static pb::ByteString DataDefaultValue = pb::ByteString.Empty;

  private pb::ByteString data_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString Data {
    // Absent Data reads as ByteString.Empty, never null, so callers can read Length without a null
    // check.
    get { return data_ ?? DataDefaultValue; }
    set {
      // Null is refused with ArgumentNullException. An empty ByteString is a valid present value,
      // so HasData becomes true for it and the field is still written.
      data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "data" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasData {
    get { return data_ != null; }
  }
  /// <summary>Clears the value of the "data" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearData() {
    data_ = null;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as NorrovelBytes);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(NorrovelBytes other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString's == compares content, so two separate instances holding the same bytes are
    // equal.
    if (Data != other.Data) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasData) hash ^= Data.GetHashCode();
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
    if (HasData) {
      // Tag 10 is field 1, length-delimited. WriteBytes writes the length varint and then the raw
      // bytes.
      output.WriteRawTag(10);
      output.WriteBytes(Data);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasData) {
      // Three bytes of data cost 1 tag byte + 1 length byte + 3 = 5 bytes. Data of 128 bytes or
      // more needs a two-byte length.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(NorrovelBytes other) {
    if (other == null) {
      return;
    }
    if (other.HasData) {
      // Takes other's bytes only when other has them set. This object's Data otherwise stays as it
      // was.
      Data = other.Data;
    }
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
        case 10: {
          // The last tag-10 entry in the stream wins, because each read replaces the previous
          // Data.
          Data = input.ReadBytes();
          break;
        }
      }
    }
  }

}

/// <summary>
///只带一个 int64 的消息（描述里叫 JcnInt64）
/// </summary>
public sealed partial class NorrovelInt64 : pb::IMessage<NorrovelInt64>
    , global::System.IEquatable<NorrovelInt64>, pb::IDeepCloneable<NorrovelInt64> {
  private static readonly pb::MessageParser<NorrovelInt64> _parser = new pb::MessageParser<NorrovelInt64>(() => new NorrovelInt64());
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<NorrovelInt64> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 10 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[10]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt64() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt64(NorrovelInt64 other) : this() {
    // The presence bit is copied with the value, so a source whose Data was cleared stays unset in
    // the copy even though data_ still holds a number.
    _hasBits0 = other._hasBits0;
    data_ = other.data_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt64 Clone() {
    return new NorrovelInt64(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private readonly static long DataDefaultValue = 0L;

  private long data_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Data {
    // When bit 1 is clear, the getter returns 0L regardless of data_.
    get { if ((_hasBits0 & 1) != 0) { return data_; } else { return DataDefaultValue; } }
    set {
      _hasBits0 |= 1;
      data_ = value;
    }
  }
  /// <summary>Gets whether the "data" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasData {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "data" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearData() {
    // Only the bit is cleared. data_ keeps its number, but it can no longer be read through Data.
    _hasBits0 &= ~1;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as NorrovelInt64);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(NorrovelInt64 other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // An unset Data and Data set to 0 compare equal here, because the getter returns 0 for both.
    if (Data != other.Data) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // long.GetHashCode XORs the low and high 32 bits, so Data 5 gives 5 and the hash is 1 ^ 5 = 4.
    if (HasData) hash ^= Data.GetHashCode();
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
    if (HasData) {
      // Tag 8 is field 1 as a varint. Negative values always take 10 bytes in this encoding.
      output.WriteRawTag(8);
      output.WriteInt64(Data);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasData) {
      // A value from 0 to 127 needs one varint byte. Data 300 costs 1 tag byte + 2 = 3 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Data);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(NorrovelInt64 other) {
    if (other == null) {
      return;
    }
    if (other.HasData) {
      Data = other.Data;
    }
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
          // The last tag-8 entry wins, and reading it sets the presence bit.
          Data = input.ReadInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
///只带一个字符串的消息（描述里叫 JcnString）
/// </summary>
public sealed partial class NorrovelString : pb::IMessage<NorrovelString>
    , global::System.IEquatable<NorrovelString>, pb::IDeepCloneable<NorrovelString> {
  private static readonly pb::MessageParser<NorrovelString> _parser = new pb::MessageParser<NorrovelString>(() => new NorrovelString());
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<NorrovelString> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 11 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelString() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelString(NorrovelString other) : this() {
    _hasBits0 = other._hasBits0;
    // Strings are immutable, so the copy can share data_ with the source.
    data_ = other.data_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelString Clone() {
    return new NorrovelString(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private readonly static string DataDefaultValue = "";

  private string data_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Data {
    // An absent Data reads as the empty string, never null.
    get { return data_ ?? DataDefaultValue; }
    set {
      // Null throws ArgumentNullException. Assigning "" marks the field present, so it is still
      // written with a zero length.
      data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }
  /// <summary>Gets whether the "data" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasData {
    get { return data_ != null; }
  }
  /// <summary>Clears the value of the "data" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearData() {
    data_ = null;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as NorrovelString);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(NorrovelString other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String == compares the characters ordinally, so equal text from different instances is
    // equal. An unset Data and an empty Data also compare equal.
    if (Data != other.Data) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasData) hash ^= Data.GetHashCode();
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
    if (HasData) {
      // Tag 10 is field 1, length-delimited. The text goes out as UTF-8 after its byte length.
      output.WriteRawTag(10);
      output.WriteString(Data);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasData) {
      // ComputeStringSize counts UTF-8 bytes plus the length prefix. "abc" costs 1 + 1 + 3 = 5
      // bytes, and a non-ASCII character takes more than one byte.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Data);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(NorrovelString other) {
    if (other == null) {
      return;
    }
    if (other.HasData) {
      Data = other.Data;
    }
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
        case 10: {
          // ReadString decodes UTF-8. A later tag-10 entry replaces the earlier text.
          Data = input.ReadString();
          break;
        }
      }
    }
  }

}

/// <summary>
///只带一个 int32 的消息（描述里叫 JcnInt32）
/// </summary>
public sealed partial class NorrovelInt32 : pb::IMessage<NorrovelInt32>
    , global::System.IEquatable<NorrovelInt32>, pb::IDeepCloneable<NorrovelInt32> {
  private static readonly pb::MessageParser<NorrovelInt32> _parser = new pb::MessageParser<NorrovelInt32>(() => new NorrovelInt32());
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<NorrovelInt32> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 12 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[12]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt32() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt32(NorrovelInt32 other) : this() {
    _hasBits0 = other._hasBits0;
    data_ = other.data_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NorrovelInt32 Clone() {
    return new NorrovelInt32(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private readonly static int DataDefaultValue = 0;

  private int data_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Data {
    // The getter returns 0 while bit 1 is clear, whatever data_ holds.
    get { if ((_hasBits0 & 1) != 0) { return data_; } else { return DataDefaultValue; } }
    set {
      // Setting any value, 0 included, turns bit 1 on, so the field is written.
      _hasBits0 |= 1;
      data_ = value;
    }
  }
  /// <summary>Gets whether the "data" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasData {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "data" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearData() {
    // Only the bit is cleared. The stale data_ is hidden by the getter.
    _hasBits0 &= ~1;
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as NorrovelInt32);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(NorrovelInt32 other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Data != other.Data) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Data 7 set gives a hash of 1 ^ 7 = 6. An unset Data leaves the hash at 1 before unknown
    // fields are added.
    if (HasData) hash ^= Data.GetHashCode();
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
    if (HasData) {
      // Tag 8 is field 1 as a varint. A negative int32 is sign-extended to 10 bytes on the wire.
      output.WriteRawTag(8);
      output.WriteInt32(Data);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasData) {
      // Data -1 costs 1 tag byte + 10 = 11 bytes, while Data 1 costs 2.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Data);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(NorrovelInt32 other) {
    if (other == null) {
      return;
    }
    if (other.HasData) {
      // Other's Data is taken only when other has it set.
      Data = other.Data;
    }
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
          // Each tag-8 read overwrites the previous value and sets the presence bit.
          Data = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
///游戏结束：胜利方与玩家结算列表
/// </summary>
public sealed partial class GameOver : pb::IMessage<GameOver>
    , global::System.IEquatable<GameOver>, pb::IDeepCloneable<GameOver> {
  private static readonly pb::MessageParser<GameOver> _parser = new pb::MessageParser<GameOver>(() => new GameOver());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit 1 of _hasBits0 marks Winner as present. PlayerList needs no bit, because an empty list
  /// simply means no players.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GameOver> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 17 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[17]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameOver() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameOver(GameOver other) : this() {
    _hasBits0 = other._hasBits0;
    winner_ = other.winner_;
    // Cloning a list of messages deep-clones each GameoverPlayer, so editing an entry in the copy
    // leaves the source list unchanged.
    playerList_ = other.playerList_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameOver Clone() {
    return new GameOver(this);
  }

  /// <summary>Field number for the "winner" field.</summary>
  public const int WinnerFieldNumber = 1;
  /// <summary>
  /// An unset Winner reads as RoleType.Ready, not as whatever winner_ holds.
  /// </summary>
  private readonly static global::Player.Types.RoleType WinnerDefaultValue = global::Player.Types.RoleType.Ready;

  private global::Player.Types.RoleType winner_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Player.Types.RoleType Winner {
    get { if ((_hasBits0 & 1) != 0) { return winner_; } else { return WinnerDefaultValue; } }
    set {
      _hasBits0 |= 1;
      winner_ = value;
    }
  }
  /// <summary>Gets whether the "winner" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasWinner {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "winner" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearWinner() {
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "playerList" field.</summary>
  public const int PlayerListFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2, length-delimited. Each player is written as its own tagged, length-prefixed
  /// sub-message.
  /// </summary>
  private static readonly pb::FieldCodec<global::GameoverPlayer> _repeated_playerList_codec
      = pb::FieldCodec.ForMessage(18, global::GameoverPlayer.Parser);
  private readonly pbc::RepeatedField<global::GameoverPlayer> playerList_ = new pbc::RepeatedField<global::GameoverPlayer>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::GameoverPlayer> PlayerList {
    get { return playerList_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GameOver);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GameOver other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Winner is compared through the property, so an unset Winner equals one explicitly set to
    // Ready.
    if (Winner != other.Winner) return false;
    if(!playerList_.Equals(other.playerList_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasWinner) hash ^= Winner.GetHashCode();
    hash ^= playerList_.GetHashCode();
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
    if (HasWinner) {
      output.WriteRawTag(8);
      // The enum is written as its int value. Numbers with no enum name still round-trip, because
      // the read side casts without checking.
      output.WriteEnum((int) Winner);
    }
    playerList_.WriteTo(output, _repeated_playerList_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasWinner) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Winner);
    }
    // Each player costs 1 tag byte, its length varint and its own CalculateSize.
    size += playerList_.CalculateSize(_repeated_playerList_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GameOver other) {
    if (other == null) {
      return;
    }
    if (other.HasWinner) {
      Winner = other.Winner;
    }
    // Players from other are appended after the existing ones: lists of 2 and 3 players become 5
    // entries.
    playerList_.Add(other.playerList_);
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
          // The cast accepts any int, so a value that has no name in RoleType is kept as a plain
          // number.
          Winner = (global::Player.Types.RoleType) input.ReadEnum();
          break;
        }
        case 18: {
          playerList_.AddEntriesFrom(input, _repeated_playerList_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///AI 跑酷房间：房间号、状态、玩家、金币
/// </summary>
public sealed partial class AIRunawayRoom : pb::IMessage<AIRunawayRoom>
    , global::System.IEquatable<AIRunawayRoom>, pb::IDeepCloneable<AIRunawayRoom> {
  private static readonly pb::MessageParser<AIRunawayRoom> _parser = new pb::MessageParser<AIRunawayRoom>(() => new AIRunawayRoom());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bits 1 and 2 of _hasBits0 mark Id and Status. With both set the value is 3, and ClearId then
  /// leaves 2.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AIRunawayRoom> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 19 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[19]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayRoom() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayRoom(AIRunawayRoom other) : this() {
    _hasBits0 = other._hasBits0;
    id_ = other.id_;
    status_ = other.status_;
    // Both message lists are cloned entry by entry, so the copy's players and coins can be edited
    // independently of the source.
    players_ = other.players_.Clone();
    coins_ = other.coins_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayRoom Clone() {
    return new AIRunawayRoom(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private readonly static int IdDefaultValue = 0;

  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { if ((_hasBits0 & 1) != 0) { return id_; } else { return IdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      id_ = value;
    }
  }
  /// <summary>Gets whether the "id" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "id" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearId() {
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "status" field.</summary>
  public const int StatusFieldNumber = 2;
  private readonly static int StatusDefaultValue = 0;

  private int status_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Status {
    // Status uses bit 2. With only Id set, reading Status returns StatusDefaultValue, which is 0.
    get { if ((_hasBits0 & 2) != 0) { return status_; } else { return StatusDefaultValue; } }
    set {
      _hasBits0 |= 2;
      status_ = value;
    }
  }
  /// <summary>Gets whether the "status" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasStatus {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "status" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearStatus() {
    _hasBits0 &= ~2;
  }
  /// <summary>Field number for the "players" field.</summary>
  public const int PlayersFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3, length-delimited. Each AIRunawayPlayer is framed separately with its own
  /// tag and length.
  /// </summary>
  private static readonly pb::FieldCodec<global::AIRunawayPlayer> _repeated_players_codec
      = pb::FieldCodec.ForMessage(26, global::AIRunawayPlayer.Parser);
  private readonly pbc::RepeatedField<global::AIRunawayPlayer> players_ = new pbc::RepeatedField<global::AIRunawayPlayer>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::AIRunawayPlayer> Players {
    get { return players_; }
  }

  /// <summary>Field number for the "coins" field.</summary>
  public const int CoinsFieldNumber = 4;
  /// <summary>
  /// Tag 34 is field 4, length-delimited. One tagged, length-prefixed block is written per coin.
  /// </summary>
  private static readonly pb::FieldCodec<global::AIRunawayCoin> _repeated_coins_codec
      = pb::FieldCodec.ForMessage(34, global::AIRunawayCoin.Parser);
  private readonly pbc::RepeatedField<global::AIRunawayCoin> coins_ = new pbc::RepeatedField<global::AIRunawayCoin>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::AIRunawayCoin> Coins {
    get { return coins_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AIRunawayRoom);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AIRunawayRoom other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Status != other.Status) return false;
    // Lists compare in order, so the same players in a different order make two rooms unequal.
    if(!players_.Equals(other.players_)) return false;
    if(!coins_.Equals(other.coins_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasId) hash ^= Id.GetHashCode();
    if (HasStatus) hash ^= Status.GetHashCode();
    hash ^= players_.GetHashCode();
    hash ^= coins_.GetHashCode();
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
    // The write order follows field numbers: Id, Status, then players and coins.
    if (HasId) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (HasStatus) {
      output.WriteRawTag(16);
      output.WriteInt32(Status);
    }
    players_.WriteTo(output, _repeated_players_codec);
    coins_.WriteTo(output, _repeated_coins_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (HasStatus) {
      // Id 12 and Status 2 with empty lists give (1+1) + (1+1) = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
    }
    size += players_.CalculateSize(_repeated_players_codec);
    size += coins_.CalculateSize(_repeated_coins_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AIRunawayRoom other) {
    if (other == null) {
      return;
    }
    if (other.HasId) {
      Id = other.Id;
    }
    if (other.HasStatus) {
      Status = other.Status;
    }
    // Both lists append, so merging a room with 2 coins into one with 1 coin leaves 3 coins.
    players_.Add(other.players_);
    coins_.Add(other.coins_);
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
          Id = input.ReadInt32();
          break;
        }
        // Tag 16 is field 2 as a varint. Reading it sets bit 2.
        case 16: {
          Status = input.ReadInt32();
          break;
        }
        case 26: {
          players_.AddEntriesFrom(input, _repeated_players_codec);
          break;
        }
        case 34: {
          coins_.AddEntriesFrom(input, _repeated_coins_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///AI 跑酷的金币：编号、数量、位置
/// </summary>
public sealed partial class AIRunawayCoin : pb::IMessage<AIRunawayCoin>
    , global::System.IEquatable<AIRunawayCoin>, pb::IDeepCloneable<AIRunawayCoin> {
  private static readonly pb::MessageParser<AIRunawayCoin> _parser = new pb::MessageParser<AIRunawayCoin>(() => new AIRunawayCoin());
  private pb::UnknownFieldSet _unknownFields;
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AIRunawayCoin> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 20 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[20]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayCoin() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayCoin(AIRunawayCoin other) : this() {
    _hasBits0 = other._hasBits0;
    id_ = other.id_;
    amount_ = other.amount_;
    // Position is copied as a new list, so the copy's coordinates are independent of the source.
    position_ = other.position_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AIRunawayCoin Clone() {
    return new AIRunawayCoin(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private readonly static int IdDefaultValue = 0;

  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { if ((_hasBits0 & 1) != 0) { return id_; } else { return IdDefaultValue; } }
    set {
      _hasBits0 |= 1;
      id_ = value;
    }
  }
  /// <summary>Gets whether the "id" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasId {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "id" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearId() {
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "amount" field.</summary>
  public const int AmountFieldNumber = 2;
  private readonly static int AmountDefaultValue = 0;

  private int amount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Amount {
    // Amount uses bit 2. With only Id set it reads as 0.
    get { if ((_hasBits0 & 2) != 0) { return amount_; } else { return AmountDefaultValue; } }
    set {
      _hasBits0 |= 2;
      amount_ = value;
    }
  }
  /// <summary>Gets whether the "amount" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasAmount {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "amount" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearAmount() {
    _hasBits0 &= ~2;
  }
  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 3;
  /// <summary>
  /// Position is field 3 here, so its tags are 24 unpacked and 26 packed, unlike BirthInfo where
  /// position is field 1 with tags 8 and 10.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_position_codec
      = pb::FieldCodec.ForInt32(24);
  private readonly pbc::RepeatedField<int> position_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Position {
    get { return position_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AIRunawayCoin);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AIRunawayCoin other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Amount != other.Amount) return false;
    if(!position_.Equals(other.position_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasId) hash ^= Id.GetHashCode();
    if (HasAmount) hash ^= Amount.GetHashCode();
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
    if (HasId) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (HasAmount) {
      output.WriteRawTag(16);
      output.WriteInt32(Amount);
    }
    // Position follows Id and Amount, which keeps the output in field-number order.
    position_.WriteTo(output, _repeated_position_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (HasAmount) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Amount);
    }
    // Id 1, Amount 10 and Position [5, 6] give (1+1) + (1+1) + (1+1) + (1+1) = 8 bytes.
    size += position_.CalculateSize(_repeated_position_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AIRunawayCoin other) {
    if (other == null) {
      return;
    }
    if (other.HasId) {
      Id = other.Id;
    }
    // A set Amount in other overwrites this one, while Position below always appends.
    if (other.HasAmount) {
      Amount = other.Amount;
    }
    position_.Add(other.position_);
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
          Id = input.ReadInt32();
          break;
        }
        case 16: {
          Amount = input.ReadInt32();
          break;
        }
        // Tag 26 brings a packed block and tag 24 a single value. Both end up in Position.
        case 26:
        case 24: {
          position_.AddEntriesFrom(input, _repeated_position_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///一帧的日志：时间戳、帧号、帧间隔、玩家位置、变化、内存
/// </summary>
public sealed partial class PerFrameLog : pb::IMessage<PerFrameLog>
    , global::System.IEquatable<PerFrameLog>, pb::IDeepCloneable<PerFrameLog> {
  private static readonly pb::MessageParser<PerFrameLog> _parser = new pb::MessageParser<PerFrameLog>(() => new PerFrameLog());
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bits 1, 2 and 4 of _hasBits0 mark Timestamp, FrameIndex and FrameInterval. MemoryInfo uses a
  /// null check instead.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PerFrameLog> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 23 must match this message's position in the MessageTypes list.
    get { return global::MyReflection.Descriptor.MessageTypes[23]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PerFrameLog() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PerFrameLog(PerFrameLog other) : this() {
    _hasBits0 = other._hasBits0;
    timestamp_ = other.timestamp_;
    frameIndex_ = other.frameIndex_;
    frameInterval_ = other.frameInterval_;
    playerLocationList_ = other.playerLocationList_.Clone();
    changeInfoList_ = other.changeInfoList_.Clone();
    // MemoryInfo is cloned only when present, so a null stays null and a present one is never
    // shared with the source.
    memoryInfo_ = other.memoryInfo_ != null ? other.memoryInfo_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PerFrameLog Clone() {
    return new PerFrameLog(this);
  }

  /// <summary>Field number for the "timestamp" field.</summary>
  public const int TimestampFieldNumber = 1;
  private readonly static long TimestampDefaultValue = 0L;

  private long timestamp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Timestamp {
    get { if ((_hasBits0 & 1) != 0) { return timestamp_; } else { return TimestampDefaultValue; } }
    set {
      _hasBits0 |= 1;
      timestamp_ = value;
    }
  }
  /// <summary>Gets whether the "timestamp" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasTimestamp {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "timestamp" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearTimestamp() {
    _hasBits0 &= ~1;
  }
  /// <summary>Field number for the "frameIndex" field.</summary>
  public const int FrameIndexFieldNumber = 2;
  private readonly static int FrameIndexDefaultValue = 0;

  private int frameIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FrameIndex {
    get { if ((_hasBits0 & 2) != 0) { return frameIndex_; } else { return FrameIndexDefaultValue; } }
    set {
      _hasBits0 |= 2;
      frameIndex_ = value;
    }
  }
  /// <summary>Gets whether the "frameIndex" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasFrameIndex {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "frameIndex" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearFrameIndex() {
    _hasBits0 &= ~2;
  }
  /// <summary>Field number for the "_frameInterval" field.</summary>
  public const int FrameIntervalFieldNumber = 3;
  private readonly static float FrameIntervalDefaultValue = 0F;

  private float frameInterval_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float FrameInterval {
    // FrameInterval uses bit 4. With all three scalars set, _hasBits0 is 1 + 2 + 4 = 7.
    get { if ((_hasBits0 & 4) != 0) { return frameInterval_; } else { return FrameIntervalDefaultValue; } }
    set {
      _hasBits0 |= 4;
      frameInterval_ = value;
    }
  }
  /// <summary>Gets whether the "_frameInterval" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasFrameInterval {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "_frameInterval" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearFrameInterval() {
    _hasBits0 &= ~4;
  }
  /// <summary>Field number for the "playerLocationList" field.</summary>
  public const int PlayerLocationListFieldNumber = 4;
  private static readonly pb::FieldCodec<global::PlayerInfo> _repeated_playerLocationList_codec
      = pb::FieldCodec.ForMessage(34, global::PlayerInfo.Parser);
  private readonly pbc::RepeatedField<global::PlayerInfo> playerLocationList_ = new pbc::RepeatedField<global::PlayerInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::PlayerInfo> PlayerLocationList {
    get { return playerLocationList_; }
  }

  /// <summary>Field number for the "changeInfoList" field.</summary>
  public const int ChangeInfoListFieldNumber = 5;
  private static readonly pb::FieldCodec<global::ChangeInfo> _repeated_changeInfoList_codec
      = pb::FieldCodec.ForMessage(42, global::ChangeInfo.Parser);
  private readonly pbc::RepeatedField<global::ChangeInfo> changeInfoList_ = new pbc::RepeatedField<global::ChangeInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::ChangeInfo> ChangeInfoList {
    get { return changeInfoList_; }
  }

  /// <summary>Field number for the "memoryInfo" field.</summary>
  public const int MemoryInfoFieldNumber = 6;
  private global::MemoryInfo memoryInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::MemoryInfo MemoryInfo {
    get { return memoryInfo_; }
    set {
      // The setter has no null check, so assigning null makes the field absent, the same as
      // ClearMemoryInfo.
      memoryInfo_ = value;
    }
  }
  /// <summary>Gets whether the memoryInfo field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasMemoryInfo {
    get { return memoryInfo_ != null; }
  }
  /// <summary>Clears the value of the memoryInfo field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearMemoryInfo() {
    memoryInfo_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PerFrameLog);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PerFrameLog other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Timestamp != other.Timestamp) return false;
    if (FrameIndex != other.FrameIndex) return false;
    // Floats are compared by bit pattern, so a NaN equals a NaN with the same bits, while 0.0 and
    // -0.0 are unequal.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(FrameInterval, other.FrameInterval)) return false;
    if(!playerLocationList_.Equals(other.playerLocationList_)) return false;
    if(!changeInfoList_.Equals(other.changeInfoList_)) return false;
    // object.Equals copes with null on either side: two absent values are equal, and one absent
    // value is not.
    if (!object.Equals(MemoryInfo, other.MemoryInfo)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (HasTimestamp) hash ^= Timestamp.GetHashCode();
    if (HasFrameIndex) hash ^= FrameIndex.GetHashCode();
    // The same bitwise comparer is used for the hash, which keeps it consistent with Equals for
    // NaN and -0.0.
    if (HasFrameInterval) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(FrameInterval);
    hash ^= playerLocationList_.GetHashCode();
    hash ^= changeInfoList_.GetHashCode();
    // An absent MemoryInfo adds nothing, so it hashes the same as before the field existed.
    if (memoryInfo_ != null) hash ^= MemoryInfo.GetHashCode();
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
    if (HasTimestamp) {
      output.WriteRawTag(8);
      output.WriteInt64(Timestamp);
    }
    if (HasFrameIndex) {
      output.WriteRawTag(16);
      output.WriteInt32(FrameIndex);
    }
    if (HasFrameInterval) {
      // Tag 29 is field 3 with the fixed32 wire type, so the float is always written as 4 raw
      // bytes.
      output.WriteRawTag(29);
      output.WriteFloat(FrameInterval);
    }
    playerLocationList_.WriteTo(output, _repeated_playerLocationList_codec);
    changeInfoList_.WriteTo(output, _repeated_changeInfoList_codec);
    if (memoryInfo_ != null) {
      // Tag 50 is field 6, length-delimited. WriteMessage writes the nested size and then its
      // body.
      output.WriteRawTag(50);
      output.WriteMessage(MemoryInfo);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (HasTimestamp) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
    }
    if (HasFrameIndex) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameIndex);
    }
    if (HasFrameInterval) {
      // The size is fixed: 1 tag byte and 4 float bytes, whatever the value.
      size += 1 + 4;
    }
    size += playerLocationList_.CalculateSize(_repeated_playerLocationList_codec);
    size += changeInfoList_.CalculateSize(_repeated_changeInfoList_codec);
    if (memoryInfo_ != null) {
      // 1 tag byte, plus the nested message's length prefix and body as given by
      // ComputeMessageSize.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryInfo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PerFrameLog other) {
    if (other == null) {
      return;
    }
    if (other.HasTimestamp) {
      Timestamp = other.Timestamp;
    }
    if (other.HasFrameIndex) {
      FrameIndex = other.FrameIndex;
    }
    if (other.HasFrameInterval) {
      FrameInterval = other.FrameInterval;
    }
    playerLocationList_.Add(other.playerLocationList_);
    changeInfoList_.Add(other.changeInfoList_);
    if (other.HasMemoryInfo) {
      // Merges into an existing MemoryInfo field by field rather than replacing it. A new empty
      // one is created first only when this side has none.
      if (!HasMemoryInfo) {
        MemoryInfo = new global::MemoryInfo();
      }
      MemoryInfo.MergeFrom(other.MemoryInfo);
    }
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
          Timestamp = input.ReadInt64();
          break;
        }
        case 16: {
          FrameIndex = input.ReadInt32();
          break;
        }
        // Tag 29 holds a little-endian 4-byte float. Reading it sets bit 4.
        case 29: {
          FrameInterval = input.ReadFloat();
          break;
        }
        case 34: {
          playerLocationList_.AddEntriesFrom(input, _repeated_playerLocationList_codec);
          break;
        }
        case 42: {
          changeInfoList_.AddEntriesFrom(input, _repeated_changeInfoList_codec);
          break;
        }
        case 50: {
          // Repeated tag-50 entries merge into the same MemoryInfo rather than each replacing the
          // last.
          if (!HasMemoryInfo) {
            MemoryInfo = new global::MemoryInfo();
          }
          input.ReadMessage(MemoryInfo);
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
