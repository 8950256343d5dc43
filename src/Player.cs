/*
 * Holds one player's record as a protocol-buffers message and converts it to and from the binary
 * wire format. The int and enum fields record presence in bits of _hasBits0, while the strings and
 * the nested ActionInfo, MoveInfo and BirthInfo messages count as present when non-null. The Has
 * and Clear members, WriteTo, CalculateSize and GetHashCode all read that presence. Parsing goes
 * through Parser or MergeFrom(CodedInputStream), which assigns through the setters so presence
 * gets marked, and keeps unrecognised tags in _unknownFields. WriteTo emits the set fields in
 * field-number order and then those unknown fields, so a parse-then-write round trip keeps them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// 玩家信息
/// </summary>
public class Player : pb::IMessage<Player>
{
    /// <summary>
    /// The parser builds each result by calling the parameterless constructor and then merging
    /// input into it, so a fresh instance starts with every field unset.
    /// </summary>
    private static readonly pb::MessageParser<Player> _parser = new pb::MessageParser<Player>(() => new Player());
    /// <summary>
    /// Holds fields read from the wire whose tags this type does not handle; it stays null until
    /// the first such field, and WriteTo, CalculateSize and GetHashCode check for null before using
    /// it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits for the five int and enum fields: 1 UserId, 2 Status, 4 Gender, 8 IndexId, 16
    /// Role. Example: setting Status and then IndexId gives 2 | 8 = 10, so HasStatus and HasIndexId
    /// are true and the other three are false.
    /// </summary>
    private int _hasBits0;

    /// <summary>
    /// These are what the getters return for an unset field; the strings default to empty and Role
    /// to Ready, so these getters never return null.
    /// </summary>
    private static readonly int UserIdDefaultValue = 0;
    private static readonly string NickNameDefaultValue = "";
    private static readonly int StatusDefaultValue = 0;
    private static readonly string HeadUrlDefaultValue = "";
    private static readonly int GenderDefaultValue = 0;
    private static readonly int IndexIdDefaultValue = 0;
    private static readonly Types.RoleType RoleDefaultValue = Types.RoleType.Ready;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Player> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor { get { return global::MyReflection.Descriptor.MessageTypes[3]; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor { get { return Descriptor; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Player() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Player(Player other) : this() {
        // Copying the presence bits along with the backing fields gives the copy the same Has
        // results; strings are shared, which is harmless since .NET strings are immutable.
        _hasBits0 = other._hasBits0;
        userId_ = other.userId_;
        nickName_ = other.nickName_;
        status_ = other.status_;
        headUrl_ = other.headUrl_;
        gender_ = other.gender_;
        // Nested messages go through their own Clone instead of sharing the reference, and null
        // stays null.
        actionInfo_ = other.actionInfo_ != null ? other.actionInfo_.Clone() : null;
        moveInfo_ = other.moveInfo_ != null ? other.moveInfo_.Clone() : null;
        indexId_ = other.indexId_;
        role_ = other.role_;
        birthInfo_ = other.birthInfo_ != null ? other.birthInfo_.Clone() : null;
        // Unknown fields are copied too, so the copy writes them out in its own WriteTo.
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Player Clone() {
        return new Player(this);
    }

    /// <summary>Field number for the "userId" field.</summary>
    public const int UserIdFieldNumber = 1;
    private int userId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UserId {
        // Reading an unset UserId yields 0 even if userId_ still holds an older number. Setting
        // any value, including 0, sets bit 1, so HasUserId then reports true and WriteTo emits the
        // field.
        get { return (_hasBits0 & 1) != 0 ? userId_ : UserIdDefaultValue; }
        set {
            _hasBits0 |= 1;
            userId_ = value;
        }
    }
    /// <summary>Gets whether the "userId" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasUserId {
        get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "userId" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearUserId() {
        // Only the presence bit is dropped; userId_ keeps its number, but the getter hides it and
        // WriteTo, CalculateSize and GetHashCode skip it.
        _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "nickName" field.</summary>
    public const int NickNameFieldNumber = 2;
    private string nickName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NickName {
        // For strings, a null backing field means unset, and the getter maps that to the empty
        // default.
        get { return nickName_ ?? NickNameDefaultValue; }
        set {
            // Null is rejected with an exception, so ClearNickName is the only way back to unset;
            // assigning "" marks the field present and it is written as an empty string.
            nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }
    /// <summary>Gets whether the "nickName" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasNickName {
        get { return nickName_ != null; }
    }
    /// <summary>Clears the value of the "nickName" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearNickName() {
        nickName_ = null;
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 3;
    private int status_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
        // Bit 2 tracks Status with the same set and clear behaviour as UserId.
        get { return (_hasBits0 & 2) != 0 ? status_ : StatusDefaultValue; }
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

    /// <summary>Field number for the "headUrl" field.</summary>
    public const int HeadUrlFieldNumber = 4;
    private string headUrl_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeadUrl {
        get { return headUrl_ ?? HeadUrlDefaultValue; }
        set {
            headUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }
    /// <summary>Gets whether the "headUrl" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasHeadUrl {
        get { return headUrl_ != null; }
    }
    /// <summary>Clears the value of the "headUrl" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearHeadUrl() {
        headUrl_ = null;
    }

    /// <summary>Field number for the "gender" field.</summary>
    public const int GenderFieldNumber = 5;
    private int gender_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Gender {
        // Bit 4 tracks Gender in the same way.
        get { return (_hasBits0 & 4) != 0 ? gender_ : GenderDefaultValue; }
        set {
            _hasBits0 |= 4;
            gender_ = value;
        }
    }
    /// <summary>Gets whether the "gender" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasGender {
        get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "gender" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearGender() {
        _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "actionInfo" field.</summary>
    public const int ActionInfoFieldNumber = 6;
    /// <summary>
    /// Nested message fields have no presence bit: null means absent, and since the setter accepts
    /// null, assigning null is how this field is cleared.
    /// </summary>
    private ActionInfo actionInfo_;
    /// <summary>
    /// 动作信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActionInfo ActionInfo {
        get { return actionInfo_; }
        set {
            actionInfo_ = value;
        }
    }

    /// <summary>Field number for the "moveInfo" field.</summary>
    public const int MoveInfoFieldNumber = 7;
    private MoveInfo moveInfo_;
    /// <summary>
    /// 运动信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MoveInfo MoveInfo {
        // Same null-means-absent rule as ActionInfo.
        get { return moveInfo_; }
        set {
            moveInfo_ = value;
        }
    }

    /// <summary>Field number for the "indexId" field.</summary>
    public const int IndexIdFieldNumber = 8;
    private int indexId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IndexId {
        // Bit 8 tracks IndexId.
        get { return (_hasBits0 & 8) != 0 ? indexId_ : IndexIdDefaultValue; }
        set {
            _hasBits0 |= 8;
            indexId_ = value;
        }
    }
    /// <summary>Gets whether the "indexId" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasIndexId {
        get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "indexId" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearIndexId() {
        _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "role" field.</summary>
    public const int RoleFieldNumber = 9;
    /// <summary>
    /// Starting at Ready keeps the backing field equal to RoleDefaultValue before any assignment.
    /// </summary>
    private Types.RoleType role_ = Types.RoleType.Ready;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Types.RoleType Role {
        // Bit 16 tracks Role.
        get { return (_hasBits0 & 16) != 0 ? role_ : RoleDefaultValue; }
        set {
            _hasBits0 |= 16;
            role_ = value;
        }
    }
    /// <summary>Gets whether the "role" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasRole {
        get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "role" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearRole() {
        _hasBits0 &= ~16;
    }

    /// <summary>Field number for the "birthInfo" field.</summary>
    public const int BirthInfoFieldNumber = 10;
    private BirthInfo birthInfo_;
    /// <summary>
    /// 出生信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BirthInfo BirthInfo {
        // Same null-means-absent rule as the other nested messages.
        get { return birthInfo_; }
        set {
            birthInfo_ = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        // Any non-Player argument, and null, becomes null through the as cast and so compares
        // unequal.
        return Equals(other as Player);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Player other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        // Fields are compared through their getters, so an unset scalar or string compares as its
        // default value. Nested messages go through object.Equals, which treats two nulls as equal
        // and otherwise calls the nested type's Equals.
        if (UserId != other.UserId) return false;
        if (NickName != other.NickName) return false;
        if (Status != other.Status) return false;
        if (HeadUrl != other.HeadUrl) return false;
        if (Gender != other.Gender) return false;
        if (!object.Equals(ActionInfo, other.ActionInfo)) return false;
        if (!object.Equals(MoveInfo, other.MoveInfo)) return false;
        if (IndexId != other.IndexId) return false;
        if (Role != other.Role) return false;
        if (!object.Equals(BirthInfo, other.BirthInfo)) return false;
        // With two arguments this resolves to the static object.Equals, so two null unknown-field
        // sets count as equal.
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        // The hash starts at 1 and XORs in only fields that are present. Example: with only UserId
        // = 5 set, int.GetHashCode returns 5, giving 1 ^ 5 = 4.
        int hash = 1;
        if (HasUserId) hash ^= UserId.GetHashCode();
        if (HasNickName) hash ^= NickName.GetHashCode();
        if (HasStatus) hash ^= Status.GetHashCode();
        if (HasHeadUrl) hash ^= HeadUrl.GetHashCode();
        if (HasGender) hash ^= Gender.GetHashCode();
        if (actionInfo_ != null) hash ^= ActionInfo.GetHashCode();
        if (moveInfo_ != null) hash ^= MoveInfo.GetHashCode();
        if (HasIndexId) hash ^= IndexId.GetHashCode();
        if (HasRole) hash ^= Role.GetHashCode();
        if (birthInfo_ != null) hash ^= BirthInfo.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
        // Produces a JSON rendering built from the descriptor, meant for logs and debugging.
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
        if (HasUserId) {
            // Each tag is (field number << 3) | wire type: 8 = 1<<3|0 for a varint, and 18 =
            // 2<<3|2 for a length-delimited string. The same pattern gives 50, 58 and 82 for the
            // nested messages and 72 for the enum. These values must match the cases in
            // MergeFrom(CodedInputStream).
            output.WriteRawTag(8);
            output.WriteInt32(UserId);
        }
        if (HasNickName) {
            output.WriteRawTag(18);
            // Strings go out as a length prefix followed by their UTF-8 bytes.
            output.WriteString(NickName);
        }
        if (HasStatus) {
            output.WriteRawTag(24);
            output.WriteInt32(Status);
        }
        if (HasHeadUrl) {
            output.WriteRawTag(34);
            output.WriteString(HeadUrl);
        }
        if (HasGender) {
            output.WriteRawTag(40);
            output.WriteInt32(Gender);
        }
        if (actionInfo_ != null) {
            output.WriteRawTag(50);
            // Nested messages are written length-prefixed, so the reader knows where each one
            // ends.
            output.WriteMessage(ActionInfo);
        }
        if (moveInfo_ != null) {
            output.WriteRawTag(58);
            output.WriteMessage(MoveInfo);
        }
        if (HasIndexId) {
            output.WriteRawTag(64);
            output.WriteInt32(IndexId);
        }
        if (HasRole) {
            output.WriteRawTag(72);
            output.WriteEnum((int) Role);
        }
        if (birthInfo_ != null) {
            output.WriteRawTag(82);
            output.WriteMessage(BirthInfo);
        }
        if (_unknownFields != null) {
            // Unknown fields are appended after every known field.
            _unknownFields.WriteTo(output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
        // Mirrors WriteTo field for field. The 1 + is the tag byte, since field numbers up to 15
        // fit a one-byte tag. Example: UserId = 300 needs a 2-byte varint, adding 3; NickName
        // "abc" adds 1 tag + 1 length + 3 data = 5.
        int size = 0;
        if (HasUserId) {
            // A negative int32 is sign-extended to a 10-byte varint, so a negative value here
            // costs 11 bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
        }
        if (HasNickName) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
        }
        if (HasStatus) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
        }
        if (HasHeadUrl) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadUrl);
        }
        if (HasGender) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gender);
        }
        if (actionInfo_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionInfo);
        }
        if (moveInfo_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(MoveInfo);
        }
        if (HasIndexId) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(IndexId);
        }
        if (HasRole) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Role);
        }
        if (birthInfo_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(BirthInfo);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Player other) {
        // Merging from null does nothing.
        if (other == null) {
            return;
        }
        // Only fields present in other overwrite this message; absent ones leave current values
        // alone. Example: this has UserId 7 and Status 1, other has only Status 2, and the result
        // is UserId 7 with Status 2.
        if (other.HasUserId) {
            UserId = other.UserId;
        }
        if (other.HasNickName) {
            NickName = other.NickName;
        }
        if (other.HasStatus) {
            Status = other.Status;
        }
        if (other.HasHeadUrl) {
            HeadUrl = other.HeadUrl;
        }
        if (other.HasGender) {
            Gender = other.Gender;
        }
        // A present nested message is merged field by field into this side's instance, created
        // empty first if needed, rather than replacing it, so fields set only on this side
        // survive.
        if (other.actionInfo_ != null) {
            if (actionInfo_ == null) {
                ActionInfo = new global::ActionInfo();
            }
            ActionInfo.MergeFrom(other.ActionInfo);
        }
        if (other.moveInfo_ != null) {
            if (moveInfo_ == null) {
                MoveInfo = new global::MoveInfo();
            }
            MoveInfo.MergeFrom(other.MoveInfo);
        }
        if (other.HasIndexId) {
            IndexId = other.IndexId;
        }
        if (other.HasRole) {
            Role = other.Role;
        }
        if (other.birthInfo_ != null) {
            if (birthInfo_ == null) {
                BirthInfo = new global::BirthInfo();
            }
            BirthInfo.MergeFrom(other.BirthInfo);
        }
        // Unknown fields from other are added to this message's set.
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at end of input, which ends the loop; each pass consumes exactly one
        // field.
        while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Any tag not listed is kept in _unknownFields rather than dropped, and
                    // WriteTo writes it back out. This includes a known field number that arrives
                    // with another wire type, such as field 1 as tag 10.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    // When a scalar field occurs more than once, each occurrence overwrites the
                    // last, so the final value wins; the setter also marks it present.
                    UserId = input.ReadInt32();
                    break;
                }
                case 18: {
                    NickName = input.ReadString();
                    break;
                }
                case 24: {
                    Status = input.ReadInt32();
                    break;
                }
                case 34: {
                    HeadUrl = input.ReadString();
                    break;
                }
                case 40: {
                    Gender = input.ReadInt32();
                    break;
                }
                case 50: {
                    // A nested message that appears more than once is merged into the same
                    // instance, not replaced.
                    if (actionInfo_ == null) {
                        ActionInfo = new global::ActionInfo();
                    }
                    input.ReadMessage(ActionInfo);
                    break;
                }
                case 58: {
                    if (moveInfo_ == null) {
                        MoveInfo = new global::MoveInfo();
                    }
                    input.ReadMessage(MoveInfo);
                    break;
                }
                case 64: {
                    IndexId = input.ReadInt32();
                    break;
                }
                case 72: {
                    // The cast keeps whatever integer the stream holds, so numbers outside 0 to 4
                    // are stored as unnamed RoleType values and written back unchanged.
                    Role = (global::Player.Types.RoleType) input.ReadEnum();
                    break;
                }
                case 82: {
                    if (birthInfo_ == null) {
                        BirthInfo = new global::BirthInfo();
                    }
                    input.ReadMessage(BirthInfo);
                    break;
                }
            }
        }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Player message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
        /// <summary>
        /// 角色类型
        /// </summary>
        public enum RoleType {
            /// <summary>
            /// Ready is 0, the protobuf default, and matches RoleDefaultValue returned while Role
            /// is unset.
            /// </summary>
            [pbr::OriginalName("Ready")] Ready = 0,
            [pbr::OriginalName("Normal")] Normal = 1,
            [pbr::OriginalName("Monster")] Monster = 2,
            [pbr::OriginalName("None")] None = 3,
            [pbr::OriginalName("Spirits")] Spirits = 4,
        }
    }
    #endregion
}

#endregion
