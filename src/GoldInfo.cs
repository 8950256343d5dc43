/*
 * Defines two protobuf message classes that convert to and from the protobuf binary wire format.
 * GoldInfo holds two optional int32 fields and two repeated float lists, and FramePlayerInfo holds
 * one optional int32 and two repeated float lists. Optional scalars keep a presence bit in
 * _hasBits0, so a getter returns the default 0 until a setter or a parsed tag sets that bit, and
 * WriteTo, CalculateSize and MergeFrom all check the same bits. Reading goes through Parser or
 * MergeFrom(CodedInputStream) and writing through WriteTo, whose byte count CalculateSize must
 * match. Most members first check a static XLua.DelegateBridge field and, when it is non-null,
 * hand the call to it and skip the C# body.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;

/// <summary>
/// 道具信息
/// </summary>
public sealed class GoldInfo : Google.Protobuf.IMessage<GoldInfo>, Google.Protobuf.IMessage, System.IEquatable<GoldInfo>, Google.Protobuf.IDeepCloneable<GoldInfo> {
        /// <summary>
        /// Holds fields read from the wire whose tag this class does not recognise. It stays null
        /// until one arrives, and WriteTo writes it back out so unknown data survives a
        /// parse-and-reserialise round trip.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        /// <summary>
        /// Presence bits for the optional scalars: bit value 1 marks Id as set and 2 marks Amount.
        /// Repeated fields need no bit, because an empty list means absent.
        /// </summary>
        private int _hasBits0;
        public const int IdFieldNumber = 1;
        private int id_;

        public const int AmountFieldNumber = 2;
        private int amount_;

        public const int PositionFieldNumber = 3;
        /// <summary>
        /// Tag 29 is field 3 with wire type 5 (3 &lt;&lt; 3 | 5), a fixed 32-bit value. Because the
        /// tag is not length-delimited, the list is written unpacked, so each float costs one tag
        /// byte plus four bytes; three positions take 15 bytes.
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<float> _repeated_position_codec = Google.Protobuf.FieldCodec.ForFloat(29);
        private readonly Google.Protobuf.Collections.RepeatedField<float> position_ = new Google.Protobuf.Collections.RepeatedField<float>();

        public const int RotationFieldNumber = 4;
        /// <summary>
        /// Tag 37 is field 4 with wire type 5 (4 &lt;&lt; 3 | 5), so rotations are also written as
        /// one tagged fixed32 value per element.
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<float> _repeated_rotation_codec = Google.Protobuf.FieldCodec.ForFloat(37);
        private readonly Google.Protobuf.Collections.RepeatedField<float> rotation_ = new Google.Protobuf.Collections.RepeatedField<float>();


	    /// <summary>
	    /// Hotfix slots, one per overridable member. The matching member calls its slot when it is
	    /// non-null and returns that result instead of running the C# body.
	    /// </summary>
	    private static XLua.DelegateBridge __Hotfix0_get_Parser;
    private static XLua.DelegateBridge __Hotfix0_get_Descriptor;
    private static XLua.DelegateBridge __Hotfix0_IMessage_get_Descriptor;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge _c__Hotfix1_ctor;
    private static XLua.DelegateBridge __Hotfix0_Clone;
    private static XLua.DelegateBridge __Hotfix0_get_Id;
    private static XLua.DelegateBridge __Hotfix0_set_Id;
    private static XLua.DelegateBridge __Hotfix0_get_HasId;
    private static XLua.DelegateBridge __Hotfix0_ClearId;
    private static XLua.DelegateBridge __Hotfix0_get_Amount;
    private static XLua.DelegateBridge __Hotfix0_set_Amount;
    private static XLua.DelegateBridge __Hotfix0_get_HasAmount;
    private static XLua.DelegateBridge __Hotfix0_ClearAmount;
    private static XLua.DelegateBridge __Hotfix0_get_Position;
    private static XLua.DelegateBridge __Hotfix0_get_Rotation;
    private static XLua.DelegateBridge __Hotfix0_Equals;
    private static XLua.DelegateBridge __Hotfix1_Equals;
    private static XLua.DelegateBridge __Hotfix0_GetHashCode;
    private static XLua.DelegateBridge __Hotfix0_ToString;
    private static XLua.DelegateBridge __Hotfix0_WriteTo;
    private static XLua.DelegateBridge __Hotfix0_CalculateSize;
    private static XLua.DelegateBridge __Hotfix0_MergeFrom;
    private static XLua.DelegateBridge __Hotfix1_MergeFrom;
    /// <summary>
    /// Shared parser whose factory builds an empty GoldInfo before merging input into it. Unless a
    /// hotfix replaces it, the same instance is returned on every call.
    /// </summary>
    [DebuggerNonUserCode]
    public static MessageParser<GoldInfo> Parser {
        get {
            var hotfix = __Hotfix0_get_Parser;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1168();
            }
            return _parser;
        }
    }

    private static readonly MessageParser<GoldInfo> _parser = new MessageParser<GoldInfo>(
        () => new GoldInfo());

    // 获取
    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
        get {
            var hotfix = __Hotfix0_get_Descriptor;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1087();
            }
            // The descriptor is looked up by position in the reflection class's message list, so
            // this index must stay in step with the order of message types there.
            return MyReflection.Descriptor.MessageTypes[28];
        }
    }

    /// <summary>
    /// Explicit interface implementation, so IMessage callers reach the same static descriptor
    /// through an instance.
    /// </summary>
    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
        get {
            var hotfix = __Hotfix0_IMessage_get_Descriptor;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1088(this);
            }
            return Descriptor;
        }
    }

    /// <summary>
    /// Default construction leaves every field at its initialiser: no presence bits, empty lists
    /// and no unknown fields.
    /// </summary>
    [DebuggerNonUserCode]
    public GoldInfo() {
        var hotfix = _c__Hotfix0_ctor;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
    }

        [DebuggerNonUserCode]
        public GoldInfo(GoldInfo other) : this() {
            // Copying _hasBits0 carries over which optionals are set, so a clone reports HasId and
            // HasAmount exactly as the source does, and a cleared but nonzero id_ stays hidden.
            _hasBits0 = other._hasBits0;
            id_ = other.id_;
            amount_ = other.amount_;
            // Lists are cloned rather than shared, so adding to the copy's Position leaves the
            // source unchanged. position_ is readonly but may be assigned here because this is a
            // constructor.
            position_ = other.position_.Clone();
            rotation_ = other.rotation_.Clone();
            _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        
	    // This hotfix check runs after the copy, so a replacement receives an already populated
	    // object. The parameterless constructor and its own hotfix have already run through
	    // this().
	    var hotfix = _c__Hotfix1_ctor;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, other);
            return;
        }
    }

        [DebuggerNonUserCode]
    public GoldInfo Clone() {
        var hotfix = __Hotfix0_Clone;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp1169(this);
        }
        // Deep copy built by the copy constructor.
        return new GoldInfo(this);
    }

        [DebuggerNonUserCode]
    public int Id {
        get {
            var hotfix = __Hotfix0_get_Id;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            // Without bit 1 the stored id_ is ignored and IdDefaultValue (0) is returned, so a
            // read after ClearId gives 0 even though id_ still holds the old number.
            if ((_hasBits0 & 1) != 0) {
                return id_;
            }
            return IdDefaultValue;
        }
        set {
            var hotfix = __Hotfix0_set_Id;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            // Setting marks the field present even for 0, so an explicit 0 is still written by
            // WriteTo.
            _hasBits0 |= 1;
            id_ = value;
        }
    }

    [DebuggerNonUserCode]
    public bool HasId {
        get {
            var hotfix = __Hotfix0_get_HasId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return (_hasBits0 & 1) != 0;
        }
    }

        // 清空ID字段
    [DebuggerNonUserCode]
    public void ClearId() {
        var hotfix = __Hotfix0_ClearId;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
        // -2 has every bit set except bit value 1, so this clears only Id's presence bit. With
        // _hasBits0 = 3 (both set) the result is 2, leaving Amount present. id_ itself is not
        // reset.
        _hasBits0 &= -2;
    }

        [DebuggerNonUserCode]
    public int Amount {
        get {
            var hotfix = __Hotfix0_get_Amount;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            // Amount uses presence bit value 2, independent of Id's bit.
            if ((_hasBits0 & 2) != 0) {
                return amount_;
            }
            return AmountDefaultValue;
        }
        set {
            var hotfix = __Hotfix0_set_Amount;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _hasBits0 |= 2;
            amount_ = value;
        }
    }

    [DebuggerNonUserCode]
    public bool HasAmount {
        get {
            var hotfix = __Hotfix0_get_HasAmount;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return (_hasBits0 & 2) != 0;
        }
    }

        // 清空数量字段
    [DebuggerNonUserCode]
    public void ClearAmount() {
        var hotfix = __Hotfix0_ClearAmount;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
        // -3 has every bit set except value 2, so this clears only Amount's bit: 3 becomes 1.
        _hasBits0 &= -3;
    }

        // 坐标列表
    [DebuggerNonUserCode]
    public Google.Protobuf.Collections.RepeatedField<float> Position {
        get {
            var hotfix = __Hotfix0_get_Position;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1163(this);
            }
            // The live list is returned, not a copy. With no setter, callers add or remove
            // positions through this list.
            return position_;
        }
    }

        [DebuggerNonUserCode]
        public Google.Protobuf.Collections.RepeatedField<float> Rotation {
            get {
                var hotfix = __Hotfix0_get_Rotation;
                if (hotfix != null) {
                    return hotfix.__Gen_Delegate_Imp1163(this);
                }
                return rotation_;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            var hotfix = __Hotfix0_Equals;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp425(this, other);
            }
            // A null or non-GoldInfo argument becomes null through 'as', which the typed overload
            // treats as unequal.
            return Equals(other as GoldInfo);
        }

        // 相等
        [DebuggerNonUserCode]
    public bool Equals(GoldInfo other) {
        var hotfix = __Hotfix1_Equals;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp425(this, other);
        }
        if (other == null) {
            return false;
        }
        if (other == this) {
            return true;
        }
        // Comparing through the getters means an unset Id and an Id explicitly set to 0 compare
        // equal, since both read as 0.
        if (Id != other.Id) {
            return false;
        }
        if (Amount != other.Amount) {
            return false;
        }
        // RepeatedField equality compares element by element in order, so the same floats in a
        // different order are unequal.
        if (!position_.Equals(other.position_)) {
            return false;
        }
        if (!rotation_.Equals(other.rotation_)) {
            return false;
        }
        // Uses object's static Equals, which is true when both unknown sets are null or when the
        // first one's Equals accepts the second.
        return Equals(_unknownFields, other._unknownFields);
    }
	
	 /// <summary>
	 /// Calls object's Equals directly, bypassing the override above.
	 /// </summary>
	 private bool BaseEquals(object value)
    {
        return base.Equals(value);
    }

        [DebuggerNonUserCode]
    public override int GetHashCode() {
        var hotfix = __Hotfix0_GetHashCode;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp450(this);
        }
        // The hash starts at 1 and XORs in each part. Skipping unset scalars stays consistent with
        // Equals, because an explicit 0 would add 0.GetHashCode(), which is 0 and leaves the hash
        // unchanged.
        var hash = 1;
        if (HasId) {
            hash ^= Id.GetHashCode();
        }
        if (HasAmount) {
            hash ^= Amount.GetHashCode();
        }
        hash ^= position_.GetHashCode();
        hash ^= rotation_.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

	private int BaseGetHashCode() {
        return base.GetHashCode();
    }
	
   
	[DebuggerNonUserCode]
	public override string ToString() {
        var hotfix = __Hotfix0_ToString;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp105(this);
        }
        // Produces the message's diagnostic JSON text through the protobuf JSON formatter.
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }
	
	 private string BaseToString()
    {
        return base.ToString();
    }

        // 将这个对象写入输出流
        [DebuggerNonUserCode]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
        var hotfix = __Hotfix0_WriteTo;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, output);
            return;
        }
        // Tag 8 is field 1 with wire type 0 (varint). Only present fields are written, so a
        // cleared Id costs no bytes.
        if (HasId) {
            output.WriteRawTag(8);
            output.WriteInt32(Id);
        }
        if (HasAmount) {
            // Tag 16 is field 2 as a varint.
            output.WriteRawTag(16);
            output.WriteInt32(Amount);
        }
        // The order here, fields 1 through 4 and then unknown fields, is the order the bytes
        // appear on the wire. CalculateSize must count the same pieces.
        position_.WriteTo(output, _repeated_position_codec);
        rotation_.WriteTo(output, _repeated_rotation_codec);
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

        // 计算protobuf序列化后的字节数
    [DebuggerNonUserCode]
    public int CalculateSize() {
        var hotfix = __Hotfix0_CalculateSize;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp450(this);
        }
        var size = 0;
        if (HasId) {
            // The 1 is the single tag byte for field 1, and ComputeInt32Size gives the varint
            // length. Id = 300 takes 2 bytes, for 3 in total, while a negative value takes 10
            // bytes because it is sign-extended to 64 bits.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Id);
        }
        if (HasAmount) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Amount);
        }
        // Each list adds its own tagged elements, and an empty list adds zero.
        size += position_.CalculateSize(_repeated_position_codec);
        size += rotation_.CalculateSize(_repeated_rotation_codec);
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

        // 合并另一个对象
    [DebuggerNonUserCode]
    public void MergeFrom(GoldInfo other) {
        var hotfix = __Hotfix0_MergeFrom;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, other);
            return;
        }
        // A null source leaves this message unchanged.
        if (other == null) {
            return;
        }
        // Scalars are overwritten only when set in the source, so merging an object without Id
        // keeps this object's Id.
        if (other.HasId) {
            Id = other.Id;
        }
        if (other.HasAmount) {
            Amount = other.Amount;
        }
        // Repeated fields are appended, not replaced: positions [1, 2] merged with [3] give [1, 2,
        // 3].
        position_.Add(other.position_);
        rotation_.Add(other.rotation_);
        // Unknown fields from both sides are combined.
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

        // 反序列化对象
    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
        var hotfix = __Hotfix1_MergeFrom;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, input);
            return;
        }
        uint tag;
        // ReadTag returns 0 at the end of input, which ends the loop. Every field read is merged
        // onto what this object already holds.
        while ((tag = input.ReadTag()) != 0) {
            switch (tag) {
            default:
                // Unrecognised tags are stored rather than discarded, so WriteTo can emit them
                // again.
                _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
            case 8: {
                // Assigning through the setter also sets the presence bit, so a parsed 0 still
                // counts as present.
                Id = input.ReadInt32();
                break;
            }
            case 16: {
                Amount = input.ReadInt32();
                break;
            }
            // 26 is field 3 as a length-delimited packed block and 29 is the same field as a
            // single fixed32 value. Both forms are accepted and appended.
            case 26:
            case 29: {
                position_.AddEntriesFrom(input, _repeated_position_codec);
                break;
            }
            // 34 and 37 are the packed and unpacked forms of field 4.
            case 34:
            case 37: {
                rotation_.AddEntriesFrom(input, _repeated_rotation_codec);
                break;
            }
            }
        }
    }

         // 获取id的默认值
    private static readonly int IdDefaultValue = 0;
        // 获取数量的默认值
        private static readonly int AmountDefaultValue = 0;
    }


    /// <summary>
    /// Follows the same message pattern as GoldInfo for a user id plus two float lists. The
    /// descriptor sits at a different index, and the lists use fields 2 and 3.
    /// </summary>
    public sealed class FramePlayerInfo : Google.Protobuf.IMessage<FramePlayerInfo>, Google.Protobuf.IMessage,
        IEquatable<FramePlayerInfo>, Google.Protobuf.IDeepCloneable<FramePlayerInfo> {
        private static readonly MessageParser<FramePlayerInfo> _parser = new MessageParser<FramePlayerInfo>(() => new
            FramePlayerInfo());

        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// Only bit value 1, for UserId, is used.
        /// </summary>
        private int _hasBits0;

        public const int UserIdFieldNumber = 1;
        private int userId_;

        public const int PlayerPositionsFieldNumber = 2;
        /// <summary>
        /// Tag 21 is field 2 with wire type 5 (2 &lt;&lt; 3 | 5), so each position is written as
        /// its own tagged four-byte float.
        /// </summary>
        private static readonly FieldCodec<float> _repeated_playerPositions_codec = FieldCodec.ForFloat(21);

        private readonly RepeatedField<float> playerPositions_ = new RepeatedField<float>();

        public const int PlayerRotationsFieldNumber = 3;
        /// <summary>
        /// Tag 29 is field 3 as fixed32. The same number serves GoldInfo's Position, since tags
        /// only need to be unique within one message.
        /// </summary>
        private static readonly FieldCodec<float> _repeated_playerRotations_codec = FieldCodec.ForFloat(29);

        private readonly RepeatedField<float> playerRotations_ = new RepeatedField<float>();


        private static XLua.DelegateBridge __Hotfix0_get_Parser;
    private static XLua.DelegateBridge __Hotfix0_get_Descriptor;
    private static XLua.DelegateBridge __Hotfix0_IMessage_get_Descriptor;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge _c__Hotfix1_ctor;
    private static XLua.DelegateBridge __Hotfix0_Clone;
    private static XLua.DelegateBridge __Hotfix0_get_UserId;
    private static XLua.DelegateBridge __Hotfix0_set_UserId;
    private static XLua.DelegateBridge __Hotfix0_get_HasUserId;
    private static XLua.DelegateBridge __Hotfix0_ClearUserId;
    private static XLua.DelegateBridge __Hotfix0_get_PlayerPositions;
    private static XLua.DelegateBridge __Hotfix0_get_PlayerRotations;
    private static XLua.DelegateBridge __Hotfix0_Equals;
    private static XLua.DelegateBridge __Hotfix1_Equals;
    private static XLua.DelegateBridge __Hotfix0_GetHashCode;
    private static XLua.DelegateBridge __Hotfix0_ToString;
    private static XLua.DelegateBridge __Hotfix0_WriteTo;
    private static XLua.DelegateBridge __Hotfix0_CalculateSize;
    private static XLua.DelegateBridge __Hotfix0_MergeFrom;
    private static XLua.DelegateBridge __Hotfix1_MergeFrom;
    [DebuggerNonUserCode]
    public static MessageParser<FramePlayerInfo> Parser {
        get {
            var hotfix = __Hotfix0_get_Parser;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1170();
            }
            return _parser;
        }
    }

    // 获取
    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
        get {
            var hotfix = __Hotfix0_get_Descriptor;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1087();
            }
            // Index into the reflection message list; it must match the declaration order there.
            return MyReflection.Descriptor.MessageTypes[29];
        }
    }

    // 描述子
    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
        get {
            var hotfix = __Hotfix0_IMessage_get_Descriptor;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1088(this);
            }
            return Descriptor;
        }
    }

    [DebuggerNonUserCode]
    public FramePlayerInfo() {
        var hotfix = _c__Hotfix0_ctor;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
    }

        [DebuggerNonUserCode]
        public FramePlayerInfo(FramePlayerInfo other) : this() {
            // The presence bit, id and cloned lists are copied before the copy-constructor hotfix
            // check below, as in GoldInfo.
            _hasBits0 = other._hasBits0;
            userId_ = other.userId_;
            playerPositions_ = other.playerPositions_.Clone();
            playerRotations_ = other.playerRotations_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        
	    var hotfix = _c__Hotfix1_ctor;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, other);
            return;
        }
    }

    [DebuggerNonUserCode]
    public FramePlayerInfo Clone() {
        var hotfix = __Hotfix0_Clone;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp1171(this);
        }
        return new FramePlayerInfo(this);
    }

        [DebuggerNonUserCode]
    public int UserId {
        get {
            var hotfix = __Hotfix0_get_UserId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            // An unset UserId reads as UserIdDefaultValue, which is 0.
            if ((_hasBits0 & 1) != 0) {
                return userId_;
            }
            return UserIdDefaultValue;
        }
        set {
            var hotfix = __Hotfix0_set_UserId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _hasBits0 |= 1;
            userId_ = value;
        }
    }

    [DebuggerNonUserCode]
    public bool HasUserId {
        get {
            var hotfix = __Hotfix0_get_HasUserId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return (_hasBits0 & 1) != 0;
        }
    }

        // 清空ID字段
    [DebuggerNonUserCode]
    public void ClearUserId() {
        var hotfix = __Hotfix0_ClearUserId;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
        // Clears only bit value 1. userId_ keeps its old value but is no longer read or written.
        _hasBits0 &= -2;
    }

        // 玩家位置序列
    [DebuggerNonUserCode]
    public Google.Protobuf.Collections.RepeatedField<float> PlayerPositions {
        get {
            var hotfix = __Hotfix0_get_PlayerPositions;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1163(this);
            }
            // Live list with no setter; callers change it directly.
            return playerPositions_;
        }
    }

        // 玩家旋转序列
    [DebuggerNonUserCode]
    public Google.Protobuf.Collections.RepeatedField<float> PlayerRotations {
        get {
            var hotfix = __Hotfix0_get_PlayerRotations;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1163(this);
            }
            return playerRotations_;
        }
    }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            var hotfix = __Hotfix0_Equals;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp425(this, other);
            }
            return Equals(other as FramePlayerInfo);
        }

        // 相等
        [DebuggerNonUserCode]
    public bool Equals(FramePlayerInfo other) {
        var hotfix = __Hotfix1_Equals;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp425(this, other);
        }
        if (other == null) {
            return false;
        }
        if (other == this) {
            return true;
        }
        // An unset UserId and one set to 0 are equal here, since both read as 0.
        if (UserId != other.UserId) {
            return false;
        }
        if (!playerPositions_.Equals(other.playerPositions_)) {
            return false;
        }
        if (!playerRotations_.Equals(other.playerRotations_)) {
            return false;
        }
        return Equals(_unknownFields, other._unknownFields);
    }

        [DebuggerNonUserCode]
        public override int GetHashCode() {
            var hotfix = __Hotfix0_GetHashCode;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            var hash = 1;
            if (HasUserId) {
                hash ^= UserId.GetHashCode();
            }

            // The list hash depends on element order, as does list equality.
            hash ^= playerPositions_.GetHashCode();
            hash ^= playerRotations_.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }

            return hash;
        }
        
	/// <summary>
	/// Helpers that call object's own Equals and GetHashCode, bypassing the overrides.
	/// </summary>
	private bool BaseEquals(object value)
        {
            return base.Equals(value);
        }
	private int BaseGetHashCode()
        {
            return base.GetHashCode();
        }
	
   

	[DebuggerNonUserCode]
	public override string ToString() {
        var hotfix = __Hotfix0_ToString;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp105(this);
        }
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }
	
	private string BaseToString()
        {
            return base.ToString();
        }

        [DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            var hotfix = __Hotfix0_WriteTo;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, output);
                return;
            }

            // Tag 8 is field 1 as a varint, written only when present.
            if (HasUserId) {
                output.WriteRawTag(8);
                output.WriteInt32(UserId);
            }

            // Positions (tag 21) come before rotations (tag 29), following field number order.
            playerPositions_.WriteTo(output, _repeated_playerPositions_codec);
            playerRotations_.WriteTo(output, _repeated_playerRotations_codec);
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize() {
            var hotfix = __Hotfix0_CalculateSize;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }

            var size = 0;
            if (HasUserId) {
                // One tag byte plus the varint length of UserId; UserId = 5 needs 1 byte, for 2 in
                // total.
                size += 1 + CodedOutputStream.ComputeInt32Size(UserId);
            }

            size += playerPositions_.CalculateSize(_repeated_playerPositions_codec);
            size += playerRotations_.CalculateSize(_repeated_playerRotations_codec);
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }

            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(FramePlayerInfo other) {
            var hotfix = __Hotfix0_MergeFrom;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, other);
                return;
            }

            if (other == null) {
                return;
            }

            // Only a set UserId overwrites. Lists are appended, so positions [0, 1] plus [2] give
            // [0, 1, 2].
            if (other.HasUserId) {
                UserId = other.UserId;
            }

            playerPositions_.Add(other.playerPositions_);
            playerRotations_.Add(other.playerRotations_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
            var hotfix = __Hotfix1_MergeFrom;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, input);
                return;
            }

            uint tag;
            // Reads until ReadTag returns 0 at the end of input.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    UserId = input.ReadInt32();
                    break;
                }
                // 18 is field 2 packed (wire type 2) and 21 is the unpacked fixed32 form; both
                // append positions.
                case 18:
                case 21: {
                    playerPositions_.AddEntriesFrom(input, _repeated_playerPositions_codec);
                    break;
                }
                // 26 and 29 are the packed and unpacked forms of field 3, and both append
                // rotations.
                case 26:
                case 29: {
                    playerRotations_.AddEntriesFrom(input, _repeated_playerRotations_codec);
                    break;
                }
                }
            }
        }

    /// <summary>
    /// Default that UserId returns when its presence bit is clear.
    /// </summary>
    private static readonly int UserIdDefaultValue = 0;
    }
