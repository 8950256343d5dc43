/*
 * A protobuf message that carries three optional 64-bit integer fields, with explicit presence for
 * each field kept in a bit mask. Each setter stores a value and sets its bit, and each Clear
 * method only drops the bit. Getters fall back to 0 when the bit is unset. WriteTo and
 * CalculateSize both include only present fields and unknown fields, so the two must stay in step.
 * Merging from a stream sends unrecognised tags into an unknown-field set, and copying, equality
 * and serialization all carry that set along.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

/// <summary>
/// 内存数据
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed partial class MemoryInfo : pb::IMessage<MemoryInfo>
    {
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Presence mask: bit value 1 is ReservedMemory, 2 is AllocatedMemory and 4 is UnusedMemory. A
  /// set bit means the field is present even when its stored value is 0.
  /// </summary>
  private int _hasBits0;
  private static readonly pb::MessageParser<MemoryInfo> _parser = new pb::MessageParser<MemoryInfo>(() => new MemoryInfo());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MemoryInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Resolves to entry 24 of the reflection type list, so this index must match this message's
    // position there.
    get { return global::MyReflection.Descriptor.MessageTypes[24]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MemoryInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MemoryInfo(MemoryInfo other) : this() {
    // Presence bits are copied along with the values, so the Has properties on the copy give the
    // same answers as on the source. The unknown fields are cloned, not shared.
    _hasBits0 = other._hasBits0;
    reservedMemory_ = other.reservedMemory_;
    allocatedMemory_ = other.allocatedMemory_;
    unusedMemory_ = other.unusedMemory_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MemoryInfo Clone() {
    return new MemoryInfo(this);
  }

  /// <summary>Field number for the "ReservedMemory" field.</summary>
  public const int ReservedMemoryFieldNumber = 1;
  private readonly static long ReservedMemoryDefaultValue = 0L;

  private long reservedMemory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long ReservedMemory {
    // A cleared field still holds its old value in reservedMemory_, but this getter hides it
    // behind the default while the bit is off.
    get { if ((_hasBits0 & 1) != 0) { return reservedMemory_; } else { return ReservedMemoryDefaultValue; } }
    set {
      // Setting 0 still marks the field present, so WriteTo emits it.
      _hasBits0 |= 1;
      reservedMemory_ = value;
    }
  }
  /// <summary>Gets whether the "ReservedMemory" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasReservedMemory {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "ReservedMemory" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearReservedMemory() {
    // Only bit 1 is cleared, and the stored value is left as it was.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "AllocatedMemory" field.</summary>
  public const int AllocatedMemoryFieldNumber = 2;
  private readonly static long AllocatedMemoryDefaultValue = 0L;

  private long allocatedMemory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long AllocatedMemory {
    get { if ((_hasBits0 & 2) != 0) { return allocatedMemory_; } else { return AllocatedMemoryDefaultValue; } }
    set {
      _hasBits0 |= 2;
      allocatedMemory_ = value;
    }
  }
  /// <summary>Gets whether the "AllocatedMemory" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasAllocatedMemory {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "AllocatedMemory" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearAllocatedMemory() {
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "UnusedMemory" field.</summary>
  public const int UnusedMemoryFieldNumber = 3;
  private readonly static long UnusedMemoryDefaultValue = 0L;

  private long unusedMemory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long UnusedMemory {
    get { if ((_hasBits0 & 4) != 0) { return unusedMemory_; } else { return UnusedMemoryDefaultValue; } }
    set {
      _hasBits0 |= 4;
      unusedMemory_ = value;
    }
  }
  /// <summary>Gets whether the "UnusedMemory" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasUnusedMemory {
    get { return (_hasBits0 & 4) != 0; }
  }
  /// <summary>Clears the value of the "UnusedMemory" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void ClearUnusedMemory() {
    _hasBits0 &= ~4;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // The as-cast turns any object that is not a MemoryInfo into null, and the typed overload
    // returns false for null.
    return Equals(other as MemoryInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MemoryInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared through their getters in field order. After that, the unknown-field sets
    // must also match.
    if (ReservedMemory != other.ReservedMemory) return false;
    if (AllocatedMemory != other.AllocatedMemory) return false;
    if (UnusedMemory != other.UnusedMemory) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field, plus the unknown fields when there
    // are any.
    int hash = 1;
    if (HasReservedMemory) hash ^= ReservedMemory.GetHashCode();
    if (HasAllocatedMemory) hash ^= AllocatedMemory.GetHashCode();
    if (HasUnusedMemory) hash ^= UnusedMemory.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces the JSON diagnostic form from the protobuf library.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (HasReservedMemory) {
      // Tag 8 is (field 1 << 3) | wire type 0 for varint. Likewise 16 is field 2 and 24 is field
      // 3.
      output.WriteRawTag(8);
      output.WriteInt64(ReservedMemory);
    }
    if (HasAllocatedMemory) {
      output.WriteRawTag(16);
      output.WriteInt64(AllocatedMemory);
    }
    if (HasUnusedMemory) {
      output.WriteRawTag(24);
      output.WriteInt64(UnusedMemory);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (HasReservedMemory) {
      // Each field costs one tag byte plus its varint length. For example, 300 needs 2 varint
      // bytes, so the field costs 3. A negative value always takes 10 varint bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ReservedMemory);
    }
    if (HasAllocatedMemory) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(AllocatedMemory);
    }
    if (HasUnusedMemory) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(UnusedMemory);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MemoryInfo other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only fields present in the source overwrite ours. Fields it lacks keep their current values
    // and presence here.
    if (other.HasReservedMemory) {
      ReservedMemory = other.ReservedMemory;
    }
    if (other.HasAllocatedMemory) {
      AllocatedMemory = other.AllocatedMemory;
    }
    if (other.HasUnusedMemory) {
      UnusedMemory = other.UnusedMemory;
    }
    // The source's unknown fields are added to ours.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at end of input, which ends the loop. If a field appears more than once,
    // the last value read wins, because the setter overwrites it.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
          default:
            // Unrecognised tags are kept so that WriteTo can emit them again. This includes one of
            // these field numbers arriving with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            ReservedMemory = input.ReadInt64();
            break;
          }
          case 16: {
            AllocatedMemory = input.ReadInt64();
            break;
          }
          case 24: {
            UnusedMemory = input.ReadInt64();
            break;
          }
        }
    }
  }

}

#endregion
