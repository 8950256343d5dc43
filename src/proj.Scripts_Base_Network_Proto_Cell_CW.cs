/*
 * Holds one protobuf room record: seven optional int32 fields, each with its own presence bit,
 * plus a repeated list of Player messages. Setters set a presence bit. Clear methods remove it.
 * Getters return the stored value only while the bit is set. WriteTo, CalculateSize and
 * MergeFrom(CodedInputStream) walk the same tags in field-number order, so the bytes written can
 * be parsed back into an equal message. Every member first checks its matching static XLua
 * DelegateBridge. When that bridge is non-null, its result is used instead of the C# body, except
 * for the two constructors, where the bridge runs after the body.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class RoomInfo : pb::IMessage<RoomInfo>, System.IEquatable<RoomInfo>
{
    /// <summary>
    /// Keeps fields whose tag MergeFrom(CodedInputStream) does not recognise, so WriteTo can write
    /// them back out after the known fields. It stays null until such a field arrives, and Equals,
    /// GetHashCode and CalculateSize all take it into account.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits, one per optional field: 1 Id, 2 Type, 4 Status, 8 CountDownMs, 16
    /// ExpectTimeMs, 32 MaxCount, 64 MinCount. PlayerList has no bit. For example, setting Id and
    /// Status leaves the value 5.
    /// </summary>
    private int _hasBits0;
    /// <summary>
    /// Each tag on the wire is the field number shifted left by 3, OR'd with the wire type. Id (1,
    /// varint) gives tag 8, and PlayerList (4, length-delimited) gives tag 34. Changing a number
    /// here also means changing the literal tags in WriteTo and MergeFrom.
    /// </summary>
    public const int IdFieldNumber = 1;
    private int id_;
    public const int TypeFieldNumber = 2;
    private int type_;
    public const int StatusFieldNumber = 3;
    private int status_;
    public const int PlayerListFieldNumber = 4;
    public const int CountDownMsFieldNumber = 5;
    private int countDownMs_;
    public const int ExpectTimeMsFieldNumber = 6;
    private int expectTimeMs_;
    public const int MaxCountFieldNumber = 7;
    private int maxCount_;
    public const int MinCountFieldNumber = 8;
    private int minCount_;
    /// <summary>
    /// These bridges are null unless assigned elsewhere. While one is non-null, the member it
    /// matches returns the bridge's result and skips its own body entirely.
    /// </summary>
    private static XLua.DelegateBridge __Hotfix0_get_Parser;
    private static XLua.DelegateBridge __Hotfix0_get_Descriptor;
    private static XLua.DelegateBridge __Hotfix0_IMessage_get_Descriptor;
    /// <summary>
    /// Unlike the other bridges, the constructor bridges run in addition to the body, not in place
    /// of it. The copy constructor chains to this(), so a copy runs the first bridge and then the
    /// second.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge _c__Hotfix1_ctor;
    private static XLua.DelegateBridge __Hotfix0_Clone;
    private static XLua.DelegateBridge __Hotfix0_get_Id;
    private static XLua.DelegateBridge __Hotfix0_set_Id;
    private static XLua.DelegateBridge __Hotfix0_get_HasId;
    private static XLua.DelegateBridge __Hotfix0_ClearId;
    private static XLua.DelegateBridge __Hotfix0_get_Type;
    private static XLua.DelegateBridge __Hotfix0_set_Type;
    private static XLua.DelegateBridge __Hotfix0_get_HasType;
    private static XLua.DelegateBridge __Hotfix0_ClearType;
    private static XLua.DelegateBridge __Hotfix0_get_Status;
    private static XLua.DelegateBridge __Hotfix0_set_Status;
    private static XLua.DelegateBridge __Hotfix0_get_HasStatus;
    private static XLua.DelegateBridge __Hotfix0_ClearStatus;
    private static XLua.DelegateBridge __Hotfix0_get_PlayerList;
    private static XLua.DelegateBridge __Hotfix0_get_CountDownMs;
    private static XLua.DelegateBridge __Hotfix0_set_CountDownMs;
    private static XLua.DelegateBridge __Hotfix0_get_HasCountDownMs;
    private static XLua.DelegateBridge __Hotfix0_ClearCountDownMs;
    private static XLua.DelegateBridge __Hotfix0_get_ExpectTimeMs;
    private static XLua.DelegateBridge __Hotfix0_set_ExpectTimeMs;
    private static XLua.DelegateBridge __Hotfix0_get_HasExpectTimeMs;
    private static XLua.DelegateBridge __Hotfix0_ClearExpectTimeMs;
    private static XLua.DelegateBridge __Hotfix0_get_MaxCount;
    private static XLua.DelegateBridge __Hotfix0_set_MaxCount;
    private static XLua.DelegateBridge __Hotfix0_get_HasMaxCount;
    private static XLua.DelegateBridge __Hotfix0_ClearMaxCount;
    private static XLua.DelegateBridge __Hotfix0_get_MinCount;
    private static XLua.DelegateBridge __Hotfix0_set_MinCount;
    private static XLua.DelegateBridge __Hotfix0_get_HasMinCount;
    private static XLua.DelegateBridge __Hotfix0_ClearMinCount;
    private static XLua.DelegateBridge __Hotfix0_Equals;
    private static XLua.DelegateBridge __Hotfix1_Equals;
    private static XLua.DelegateBridge __Hotfix0_GetHashCode;
    private static XLua.DelegateBridge __Hotfix0_ToString;
    private static XLua.DelegateBridge __Hotfix0_WriteTo;
    private static XLua.DelegateBridge __Hotfix0_CalculateSize;
    private static XLua.DelegateBridge __Hotfix0_MergeFrom;
    private static XLua.DelegateBridge __Hotfix1_MergeFrom;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id
    {
        // While bit 1 is clear, this returns IdDefaultValue (0) even if id_ still holds an older
        // value. For example, Id = 7 followed by ClearId() makes Id read 0 and HasId false, while
        // id_ stays 7.
        get { if (__Hotfix0_get_Id != null) { return (int)__Hotfix0_get_Id.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 1) != 0 ? id_ : IdDefaultValue; }
        // Writing 0 still marks the field present. Id = 0 therefore sets HasId, and WriteTo emits
        // tag 8 followed by one zero byte, two bytes in all.
        set { if (__Hotfix0_set_Id != null) { __Hotfix0_set_Id.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 1; id_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasId { get { if (__Hotfix0_get_HasId != null) { return (bool)__Hotfix0_get_HasId.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 1) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearId() { if (__Hotfix0_ClearId != null) { __Hotfix0_ClearId.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~1; }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type
    {
        get { if (__Hotfix0_get_Type != null) { return (int)__Hotfix0_get_Type.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 2) != 0 ? type_ : TypeDefaultValue; }
        set { if (__Hotfix0_set_Type != null) { __Hotfix0_set_Type.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 2; type_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasType { get { if (__Hotfix0_get_HasType != null) { return (bool)__Hotfix0_get_HasType.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 2) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearType() { if (__Hotfix0_ClearType != null) { __Hotfix0_ClearType.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~2; }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status
    {
        get { if (__Hotfix0_get_Status != null) { return (int)__Hotfix0_get_Status.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 4) != 0 ? status_ : StatusDefaultValue; }
        set { if (__Hotfix0_set_Status != null) { __Hotfix0_set_Status.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 4; status_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasStatus { get { if (__Hotfix0_get_HasStatus != null) { return (bool)__Hotfix0_get_HasStatus.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 4) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearStatus() { if (__Hotfix0_ClearStatus != null) { __Hotfix0_ClearStatus.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~4; }

    /// <summary>
    /// Created at construction and readonly, so it is never null. It has no presence bit, and an
    /// empty list contributes nothing to the output.
    /// </summary>
    private readonly pbc::RepeatedField<global::Player> playerList_ = new pbc::RepeatedField<global::Player>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Player> PlayerList
    {
        // Returns the live list itself. Callers add or remove players on it directly, which is why
        // there is no setter.
        get { if (__Hotfix0_get_PlayerList != null) { return (pbc::RepeatedField<global::Player>)__Hotfix0_get_PlayerList.__Gen_Delegate_Imp1096(this); } return playerList_; }
    }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 8.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CountDownMs
    {
        get { if (__Hotfix0_get_CountDownMs != null) { return (int)__Hotfix0_get_CountDownMs.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 8) != 0 ? countDownMs_ : CountDownMsDefaultValue; }
        set { if (__Hotfix0_set_CountDownMs != null) { __Hotfix0_set_CountDownMs.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 8; countDownMs_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasCountDownMs { get { if (__Hotfix0_get_HasCountDownMs != null) { return (bool)__Hotfix0_get_HasCountDownMs.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 8) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearCountDownMs() { if (__Hotfix0_ClearCountDownMs != null) { __Hotfix0_ClearCountDownMs.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~8; }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 16.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExpectTimeMs
    {
        get { if (__Hotfix0_get_ExpectTimeMs != null) { return (int)__Hotfix0_get_ExpectTimeMs.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 16) != 0 ? expectTimeMs_ : ExpectTimeMsDefaultValue; }
        set { if (__Hotfix0_set_ExpectTimeMs != null) { __Hotfix0_set_ExpectTimeMs.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 16; expectTimeMs_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasExpectTimeMs { get { if (__Hotfix0_get_HasExpectTimeMs != null) { return (bool)__Hotfix0_get_HasExpectTimeMs.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 16) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearExpectTimeMs() { if (__Hotfix0_ClearExpectTimeMs != null) { __Hotfix0_ClearExpectTimeMs.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~16; }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 32.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxCount
    {
        get { if (__Hotfix0_get_MaxCount != null) { return (int)__Hotfix0_get_MaxCount.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 32) != 0 ? maxCount_ : MaxCountDefaultValue; }
        set { if (__Hotfix0_set_MaxCount != null) { __Hotfix0_set_MaxCount.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 32; maxCount_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasMaxCount { get { if (__Hotfix0_get_HasMaxCount != null) { return (bool)__Hotfix0_get_HasMaxCount.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 32) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearMaxCount() { if (__Hotfix0_ClearMaxCount != null) { __Hotfix0_ClearMaxCount.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~32; }

    /// <summary>
    /// Uses the same presence pattern as Id, on bit 64.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MinCount
    {
        get { if (__Hotfix0_get_MinCount != null) { return (int)__Hotfix0_get_MinCount.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 64) != 0 ? minCount_ : MinCountDefaultValue; }
        set { if (__Hotfix0_set_MinCount != null) { __Hotfix0_set_MinCount.__Gen_Delegate_Imp451(this, value); return; } _hasBits0 |= 64; minCount_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasMinCount { get { if (__Hotfix0_get_HasMinCount != null) { return (bool)__Hotfix0_get_HasMinCount.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 64) != 0; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearMinCount() { if (__Hotfix0_ClearMinCount != null) { __Hotfix0_ClearMinCount.__Gen_Delegate_Imp101(this); return; } _hasBits0 &= ~64; }

    #region Hotfix
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RoomInfo> Parser { get { if (__Hotfix0_get_Parser != null) { return (pb::MessageParser<RoomInfo>)__Hotfix0_get_Parser.__Gen_Delegate_Imp1095(); } return _parser; } }

    /// <summary>
    /// The index 2 picks this message's entry from the file descriptor's MessageTypes, in
    /// declaration order. It must match this type's position among the messages of that descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor { get { if (__Hotfix0_get_Descriptor != null) { return (pbr::MessageDescriptor)__Hotfix0_get_Descriptor.__Gen_Delegate_Imp1087(); } return global::MyReflection.Descriptor.MessageTypes[2]; } }

    /// <summary>
    /// The IMessage view forwards to the static Descriptor, so both report the same entry.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor { get { if (__Hotfix0_IMessage_get_Descriptor != null) { return (pbr::MessageDescriptor)__Hotfix0_IMessage_get_Descriptor.__Gen_Delegate_Imp1088(this); } return Descriptor; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoomInfo() { if (_c__Hotfix0_ctor != null) { _c__Hotfix0_ctor.__Gen_Delegate_Imp101(this); } }

    /// <summary>
    /// Copies _hasBits0 so presence survives the copy. The player list is cloned rather than
    /// shared, so adding to the copy's list leaves the original's unchanged. other is dereferenced
    /// at once, so it must not be null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoomInfo(RoomInfo other) : this() { _hasBits0 = other._hasBits0; id_ = other.id_; type_ = other.type_; status_ = other.status_; playerList_ = other.playerList_.Clone(); countDownMs_ = other.countDownMs_; expectTimeMs_ = other.expectTimeMs_; maxCount_ = other.maxCount_; minCount_ = other.minCount_; _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields); if (_c__Hotfix1_ctor != null) { _c__Hotfix1_ctor.__Gen_Delegate_Imp409(this, other); } }

    /// <summary>
    /// Returns an independent copy built by the copy constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RoomInfo Clone() { if (__Hotfix0_Clone != null) { return (RoomInfo)__Hotfix0_Clone.__Gen_Delegate_Imp1070(this); } return new RoomInfo(this); }

    /// <summary>
    /// A non-RoomInfo argument becomes null through the as cast, and the typed overload returns
    /// false for null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) { if (__Hotfix0_Equals != null) { return (bool)__Hotfix0_Equals.__Gen_Delegate_Imp425(this, other); } return Equals(other as RoomInfo); }

    /// <summary>
    /// Compares through the getters, so an unset field equals one explicitly set to its default.
    /// For example, a message with no Id equals one with Id = 0, even though HasId differs. The
    /// player lists are compared by RepeatedField.Equals, and the unknown fields are compared as
    /// well.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RoomInfo other) { if (__Hotfix1_Equals != null) { return (bool)__Hotfix1_Equals.__Gen_Delegate_Imp425(this, other); } if (ReferenceEquals(other, null)) { return false; } if (ReferenceEquals(other, this)) { return true; } if (Id != other.Id) return false; if (Type != other.Type) return false; if (Status != other.Status) return false; if(!playerList_.Equals(other.playerList_)) return false; if (CountDownMs != other.CountDownMs) return false; if (ExpectTimeMs != other.ExpectTimeMs) return false; if (MaxCount != other.MaxCount) return false; if (MinCount != other.MinCount) return false; return Equals(_unknownFields, other._unknownFields); }

    /// <summary>
    /// Starts from 1 and XORs in only the present fields. A field set to 0 XORs in 0.GetHashCode(),
    /// which is 0, so it hashes the same as an unset field, in line with Equals. XOR ignores order,
    /// so Id = 3, Type = 5 hashes the same as Id = 5, Type = 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() { if (__Hotfix0_GetHashCode != null) { return (int)__Hotfix0_GetHashCode.__Gen_Delegate_Imp450(this); } int hash = 1; if (HasId) hash ^= Id.GetHashCode(); if (HasType) hash ^= Type.GetHashCode(); if (HasStatus) hash ^= Status.GetHashCode(); hash ^= playerList_.GetHashCode(); if (HasCountDownMs) hash ^= CountDownMs.GetHashCode(); if (HasExpectTimeMs) hash ^= ExpectTimeMs.GetHashCode(); if (HasMaxCount) hash ^= MaxCount.GetHashCode(); if (HasMinCount) hash ^= MinCount.GetHashCode(); if (_unknownFields != null) { hash ^= _unknownFields.GetHashCode(); } return hash; }

    /// <summary>
    /// Produces the JSON diagnostic form of the message, which is used for logging and debugging
    /// rather than for the wire.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() { if (__Hotfix0_ToString != null) { return (string)__Hotfix0_ToString.__Gen_Delegate_Imp105(this); } return pb::JsonFormatter.ToDiagnosticString(this); }

    /// <summary>
    /// Writes only the present scalars, then every player through the codec, each with its own tag
    /// 34. Unknown fields go last. Any field added here needs a matching term in CalculateSize, or
    /// the sizes reported for this message will disagree with the bytes actually written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) { if (__Hotfix0_WriteTo != null) { __Hotfix0_WriteTo.__Gen_Delegate_Imp409(this, output); return; } if (HasId) { output.WriteRawTag(8); output.WriteInt32(Id); } if (HasType) { output.WriteRawTag(16); output.WriteInt32(Type); } if (HasStatus) { output.WriteRawTag(24); output.WriteInt32(Status); } playerList_.WriteTo(output, _repeated_playerList_codec); if (HasCountDownMs) { output.WriteRawTag(40); output.WriteInt32(CountDownMs); } if (HasExpectTimeMs) { output.WriteRawTag(48); output.WriteInt32(ExpectTimeMs); } if (HasMaxCount) { output.WriteRawTag(56); output.WriteInt32(MaxCount); } if (HasMinCount) { output.WriteRawTag(64); output.WriteInt32(MinCount); } if (_unknownFields != null) { _unknownFields.WriteTo(output); } }

    /// <summary>
    /// Each tag costs 1 byte because every tag here is below 128. ComputeInt32Size gives the varint
    /// length. For example, Id = 300 costs 1 + 2 = 3 bytes, and Id = -1 costs 1 + 10 = 11 bytes,
    /// because negative int32 values are sign-extended to 64 bits.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() { if (__Hotfix0_CalculateSize != null) { return (int)__Hotfix0_CalculateSize.__Gen_Delegate_Imp450(this); } int size = 0; if (HasId) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id); } if (HasType) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type); } if (HasStatus) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status); } size += playerList_.CalculateSize(_repeated_playerList_codec); if (HasCountDownMs) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(CountDownMs); } if (HasExpectTimeMs) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExpectTimeMs); } if (HasMaxCount) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxCount); } if (HasMinCount) { size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinCount); } if (_unknownFields != null) { size += _unknownFields.CalculateSize(); } return size; }

    /// <summary>
    /// A null argument is ignored. Scalars are overwritten only where other has them present, so
    /// unset fields in other never wipe values here. Players are appended rather than replaced: 2
    /// players here merged with 1 from other gives 3. The assignments go through the setters, which
    /// also set the presence bits.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RoomInfo other) { if (__Hotfix0_MergeFrom != null) { __Hotfix0_MergeFrom.__Gen_Delegate_Imp409(this, other); return; } if (other == null) { return; } if (other.HasId) { Id = other.Id; } if (other.HasType) { Type = other.Type; } if (other.HasStatus) { Status = other.Status; } playerList_.Add(other.playerList_); if (other.HasCountDownMs) { CountDownMs = other.CountDownMs; } if (other.HasExpectTimeMs) { ExpectTimeMs = other.ExpectTimeMs; } if (other.HasMaxCount) { MaxCount = other.MaxCount; } if (other.HasMinCount) { MinCount = other.MinCount; } _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields); }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A repeated scalar tag overwrites the
    /// earlier value, so the last one wins. Each tag 34 appends its entries through the codec. A
    /// field number arriving with an unexpected wire type has a different tag, so it falls to
    /// default and is kept in _unknownFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) { if (__Hotfix1_MergeFrom != null) { __Hotfix1_MergeFrom.__Gen_Delegate_Imp409(this, input); return; } uint tag; while ((tag = input.ReadTag()) != 0) { switch(tag) { default: _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input); break; case 8: { Id = input.ReadInt32(); break; } case 16: { Type = input.ReadInt32(); break; } case 24: { Status = input.ReadInt32(); break; } case 34: { playerList_.AddEntriesFrom(input, _repeated_playerList_codec); break; } case 40: { CountDownMs = input.ReadInt32(); break; } case 48: { ExpectTimeMs = input.ReadInt32(); break; } case 56: { MaxCount = input.ReadInt32(); break; } case 64: { MinCount = input.ReadInt32(); break; } } } }
    #endregion

    /// <summary>
    /// The factory creates a fresh RoomInfo for each parse, and the parser then fills it through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<RoomInfo> _parser = new pb::MessageParser<RoomInfo>(() => new RoomInfo());
    /// <summary>
    /// These are the values the getters return while a presence bit is clear. Each one is 0.
    /// </summary>
    private static readonly int IdDefaultValue = 0;
    private static readonly int TypeDefaultValue = 0;
    private static readonly int StatusDefaultValue = 0;
    /// <summary>
    /// This codec is shared by WriteTo, CalculateSize and MergeFrom. It uses tag 34 for each
    /// element and Player.Parser to read each one.
    /// </summary>
    private static readonly pb::FieldCodec<global::Player> _repeated_playerList_codec = pb::FieldCodec.ForMessage(34, global::Player.Parser);
    private static readonly int CountDownMsDefaultValue = 0;
    private static readonly int ExpectTimeMsDefaultValue = 0;
    private static readonly int MaxCountDefaultValue = 0;
    private static readonly int MinCountDefaultValue = 0;
}
