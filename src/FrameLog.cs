/*
 * Holds one frame header message and an ordered list of per-frame log messages, and converts them
 * to and from the protobuf wire format. A null header means the field is absent, so every member
 * checks frameHeader_ for null before touching it. Cloning copies the header, while merging
 * combines headers field by field and appends the per-frame entries. Parsing reads tagged fields
 * until the end of input and keeps any unrecognised ones for writing back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class FrameLog : pb::IMessage<FrameLog>
{
  private static readonly pb::MessageParser<FrameLog> _parser = new pb::MessageParser<FrameLog>(() => new FrameLog());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FrameLog> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::MyReflection.Descriptor.MessageTypes[22]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameLog() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameLog(FrameLog other) : this() {
    // The header is cloned, or stays null if the source has none, so the copy never shares a
    // header instance with its source.
    FrameHeader = other.frameHeader_ != null ? other.FrameHeader.Clone() : null;
    perFrameLogs_ = other.perFrameLogs_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameLog Clone() {
    return new FrameLog(this);
  }

  /// <summary>Field number for the "FrameHeader" field.</summary>
  public const int FrameHeaderFieldNumber = 1;
  /// <summary>
  /// Null means no header; assigning null removes it from equality, hashing and output.
  /// </summary>
  private FrameHeader frameHeader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameHeader FrameHeader {
    get { return frameHeader_; }
    set {
      frameHeader_ = value;
    }
  }

  /// <summary>Field number for the "PerFrameLogs" field.</summary>
  public const int PerFrameLogsFieldNumber = 2;
  /// <summary>
  /// Codec for the list; tag 18 is field 2 with length-delimited wire type, and elements are parsed
  /// with PerFrameLog.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::PerFrameLog> _repeated_perFrameLogs_codec
      = pb::FieldCodec.ForMessage(18, global::PerFrameLog.Parser);
  private readonly pbc::RepeatedField<global::PerFrameLog> perFrameLogs_ = new pbc::RepeatedField<global::PerFrameLog>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::PerFrameLog> PerFrameLogs {
    get { return perFrameLogs_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as FrameLog);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FrameLog other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two null headers as equal and a null against a non-null header as
    // different.
    if (!object.Equals(FrameHeader, other.FrameHeader)) return false;
    if(!perFrameLogs_.Equals(other.perFrameLogs_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // The header adds to the hash only when present; the list is always mixed in.
    if (frameHeader_ != null) hash ^= FrameHeader.GetHashCode();
    hash ^= perFrameLogs_.GetHashCode();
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
    // Tag 10 is field 1, length-delimited; WriteMessage writes the header's length and then its
    // bytes.
    if (frameHeader_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(FrameHeader);
    }
    perFrameLogs_.WriteTo(output, _repeated_perFrameLogs_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (frameHeader_ != null) {
      // One tag byte plus ComputeMessageSize, which counts both the length prefix and the header's
      // body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FrameHeader);
    }
    size += perFrameLogs_.CalculateSize(_repeated_perFrameLogs_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FrameLog other) {
    if (other == null) {
      return;
    }
    // A present source header is merged into the existing one, or into a new empty one when this
    // message has none, instead of replacing it.
    if (other.frameHeader_ != null) {
      if (frameHeader_ == null) {
        FrameHeader = new global::FrameHeader();
      }
      FrameHeader.MergeFrom(other.FrameHeader);
    }
    // Source entries are appended after the existing ones, keeping their order.
    perFrameLogs_.Add(other.perFrameLogs_);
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
          // If the header tag appears more than once, each occurrence merges into the same header
          // instance.
          if (frameHeader_ == null) {
            FrameHeader = new global::FrameHeader();
          }
          input.ReadMessage(FrameHeader);
          break;
        }
        case 18: {
          // Each tag 18 occurrence adds one parsed PerFrameLog to the end of the list.
          perFrameLogs_.AddEntriesFrom(input, _repeated_perFrameLogs_codec);
          break;
        }
      }
    }
  }

}
#endregion
#endregion
