/*
 * Holds one player's end-of-game record (user id, score, reward, nickname, head URL, gender and
 * role) as a protobuf message that tracks whether each field is present. The int and enum fields
 * record presence in bits of _hasBits0, and the two strings count as present when they are
 * non-null. Getters return a default when a field is absent. WriteTo and CalculateSize emit only
 * present fields, and the stream form of MergeFrom reads tags back into them; tags it does not
 * recognise go to _unknownFields and are written out again. Nearly every public member first
 * checks a static DelegateBridge slot: in methods and properties a non-null bridge replaces the C#
 * body, and in the copy constructor it runs after the fields are copied.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using XLua;
using System;

/// <summary>
/// Message type for one player's end-of-game record, used through the protobuf IMessage interface
/// so Parser, JsonFormatter and stream APIs can handle it generically.
/// </summary>
public sealed class GameoverPlayer : pb::IMessage<GameoverPlayer> {
  /// <summary>
  /// Raw data for tags that MergeFrom(CodedInputStream) does not recognise; stays null until such a
  /// tag arrives, then is cloned, merged, compared, hashed and written along with the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Presence bits for the non-string fields: 1 userId, 2 score, 4 reward, 8 gender, 16 role; the
  /// strings use null instead and take no bit.
  /// </summary>
  private int _hasBits0;

  /// <summary>
  /// Each static bridge is null unless assigned; while it is null the member runs its own body, and
  /// once it is set the matching member forwards its arguments to the bridge and returns whatever
  /// the bridge gives.
  /// </summary>
  private static DelegateBridge __Hotfix0_get_Parser;
  private static DelegateBridge __Hotfix0_get_Descriptor;
  private static DelegateBridge __Hotfix0_get_IMessage_Descriptor;
  /// <summary>
  /// The two constructor slots differ in timing: the default constructor calls its bridge with
  /// nothing else to do, while the copy constructor calls its bridge only after all fields are
  /// copied.
  /// </summary>
  private static DelegateBridge _c__Hotfix0_ctor;
  private static DelegateBridge _c__Hotfix1_ctor;
  private static DelegateBridge __Hotfix0_Clone;
  private static DelegateBridge __Hotfix0_get_UserId;
  private static DelegateBridge __Hotfix0_set_UserId;
  private static DelegateBridge __Hotfix0_get_HasUserId;
  private static DelegateBridge __Hotfix0_ClearUserId;
  private static DelegateBridge __Hotfix0_get_Score;
  private static DelegateBridge __Hotfix0_set_Score;
  private static DelegateBridge __Hotfix0_get_HasScore;
  private static DelegateBridge __Hotfix0_ClearScore;
  private static DelegateBridge __Hotfix0_get_Reward;
  private static DelegateBridge __Hotfix0_set_Reward;
  private static DelegateBridge __Hotfix0_get_HasReward;
  private static DelegateBridge __Hotfix0_ClearReward;
  private static DelegateBridge __Hotfix0_get_NickName;
  private static DelegateBridge __Hotfix0_set_NickName;
  private static DelegateBridge __Hotfix0_get_HasNickName;
  private static DelegateBridge __Hotfix0_ClearNickName;
  private static DelegateBridge __Hotfix0_get_HeadUrl;
  private static DelegateBridge __Hotfix0_set_HeadUrl;
  private static DelegateBridge __Hotfix0_get_HasHeadUrl;
  private static DelegateBridge __Hotfix0_ClearHeadUrl;
  private static DelegateBridge __Hotfix0_get_Gender;
  private static DelegateBridge __Hotfix0_set_Gender;
  private static DelegateBridge __Hotfix0_get_HasGender;
  private static DelegateBridge __Hotfix0_ClearGender;
  private static DelegateBridge __Hotfix0_get_Role;
  private static DelegateBridge __Hotfix0_set_Role;
  private static DelegateBridge __Hotfix0_get_HasRole;
  private static DelegateBridge __Hotfix0_ClearRole;
  /// <summary>
  /// Two Equals slots because there are two overloads: index 0 for Equals(object), index 1 for
  /// Equals(GameoverPlayer); MergeFrom below follows the same pattern for message and stream
  /// sources.
  /// </summary>
  private static DelegateBridge __Hotfix0_Equals;
  private static DelegateBridge __Hotfix1_Equals;
  private static DelegateBridge __Hotfix0_GetHashCode;
  private static DelegateBridge __Hotfix0_ToString;
  private static DelegateBridge __Hotfix0_WriteTo;
  private static DelegateBridge __Hotfix0_CalculateSize;
  private static DelegateBridge __Hotfix0_MergeFrom;
  private static DelegateBridge __Hotfix1_MergeFrom;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GameoverPlayer> Parser { get { { var ___f = __Hotfix0_get_Parser; if (___f != null) return ___f.__Gen_Delegate_Imp1136(); } return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor { get { { var ___f = __Hotfix0_get_Descriptor; if (___f != null) return ___f.__Gen_Delegate_Imp1087(); } return global::MyReflection.Descriptor.MessageTypes[18]; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor { get { { var ___f = __Hotfix0_get_IMessage_Descriptor; if (___f != null) return ___f.__Gen_Delegate_Imp1088(this); } return Descriptor; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameoverPlayer() {
    // Nothing is initialised here, so a new instance has _hasBits0 at 0 and both strings null,
    // which makes every Has* property false.
    var ___f = _c__Hotfix0_ctor; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameoverPlayer(GameoverPlayer other) : this() {
    // Copying the presence bits along with the backing values keeps unset fields unset in the
    // copy; strings are immutable, so sharing their references is enough.
    _hasBits0 = other._hasBits0;
    userId_ = other.userId_;
    score_ = other.score_;
    reward_ = other.reward_;
    nickName_ = other.nickName_;
    headUrl_ = other.headUrl_;
    gender_ = other.gender_;
    role_ = other.role_;
    // The unknown fields are cloned rather than shared.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    // Runs after the copy, so a bridge here sees a fully populated clone and can adjust it.
    var ___f = _c__Hotfix1_ctor; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, other); }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameoverPlayer Clone() {
    { var ___f = __Hotfix0_Clone; if (___f != null) return ___f.__Gen_Delegate_Imp1137(this); }
    // Delegates to the copy constructor, so Clone and new GameoverPlayer(x) give the same result.
    return new GameoverPlayer(this);
  }

  /// <summary>Field number for the "userId" field.</summary>
  public const int UserIdFieldNumber = 1;
  private int userId_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserId {
    // When bit 1 is clear the getter returns UserIdDefaultValue (0), so a stale value left in
    // userId_ after ClearUserId is never visible.
    get { { var ___f = __Hotfix0_get_UserId; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 1) != 0 ? userId_ : UserIdDefaultValue; }
    // The bit is set even when the value equals the default, so assigning 0 makes HasUserId true
    // and the field is serialized.
    set { { var ___f = __Hotfix0_set_UserId; if (___f != null) { ___f.__Gen_Delegate_Imp451(this, value); return; } } _hasBits0 |= 1; userId_ = value; }
  }
  /// <summary>Gets whether the "userId" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasUserId { get { { var ___f = __Hotfix0_get_HasUserId; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 1) != 0; } }
  /// <summary>Clears the value of the "userId" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearUserId() { { var ___f = __Hotfix0_ClearUserId; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    // Only the presence bit is cleared; userId_ keeps its old value but is hidden by the getter
    // until the next set.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "score" field.</summary>
  public const int ScoreFieldNumber = 2;
  private int score_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Score {
    // Same pattern as UserId with bit 2: an absent score reads as 0.
    get { { var ___f = __Hotfix0_get_Score; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 2) != 0 ? score_ : ScoreDefaultValue; }
    set { { var ___f = __Hotfix0_set_Score; if (___f != null) { ___f.__Gen_Delegate_Imp451(this, value); return; } } _hasBits0 |= 2; score_ = value; }
  }
  /// <summary>Gets whether the "score" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasScore { get { { var ___f = __Hotfix0_get_HasScore; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 2) != 0; } }
  /// <summary>Clears the value of the "score" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearScore() { { var ___f = __Hotfix0_ClearScore; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "reward" field.</summary>
  public const int RewardFieldNumber = 3;
  private int reward_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Reward {
    // Reward uses bit 4 and reads as 0 when absent.
    get { { var ___f = __Hotfix0_get_Reward; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 4) != 0 ? reward_ : RewardDefaultValue; }
    set { { var ___f = __Hotfix0_set_Reward; if (___f != null) { ___f.__Gen_Delegate_Imp451(this, value); return; } } _hasBits0 |= 4; reward_ = value; }
  }
  /// <summary>Gets whether the "reward" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasReward { get { { var ___f = __Hotfix0_get_HasReward; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 4) != 0; } }
  /// <summary>Clears the value of the "reward" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearReward() { { var ___f = __Hotfix0_ClearReward; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    _hasBits0 &= ~4;
  }

  /// <summary>Field number for the "nickName" field.</summary>
  public const int NickNameFieldNumber = 4;
  private string nickName_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string NickName {
    // A null backing field means absent; the getter then returns "" so callers never receive null.
    get { { var ___f = __Hotfix0_get_NickName; if (___f != null) return ___f.__Gen_Delegate_Imp105(this); } return nickName_ ?? NickNameDefaultValue; }
    // Null is rejected by CheckNotNull, so the only way to unset the field is ClearNickName; an
    // empty string counts as set and is serialized.
    set { { var ___f = __Hotfix0_set_NickName; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, value); return; } } nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
  }
  /// <summary>Gets whether the "nickName" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasNickName { get { { var ___f = __Hotfix0_get_HasNickName; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return nickName_ != null; } }
  /// <summary>Clears the value of the "nickName" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearNickName() { { var ___f = __Hotfix0_ClearNickName; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    // Presence for strings is the null check, so setting null here is the whole clear.
    nickName_ = null;
  }

  /// <summary>Field number for the "headUrl" field.</summary>
  public const int HeadUrlFieldNumber = 5;
  private string headUrl_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeadUrl {
    // HeadUrl follows NickName's rules: "" when absent, non-null when set.
    get { { var ___f = __Hotfix0_get_HeadUrl; if (___f != null) return ___f.__Gen_Delegate_Imp105(this); } return headUrl_ ?? HeadUrlDefaultValue; }
    set { { var ___f = __Hotfix0_set_HeadUrl; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, value); return; } } headUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
  }
  /// <summary>Gets whether the "headUrl" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasHeadUrl { get { { var ___f = __Hotfix0_get_HasHeadUrl; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return headUrl_ != null; } }
  /// <summary>Clears the value of the "headUrl" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearHeadUrl() { { var ___f = __Hotfix0_ClearHeadUrl; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    headUrl_ = null;
  }

  /// <summary>Field number for the "gender" field.</summary>
  public const int GenderFieldNumber = 6;
  private int gender_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Gender {
    // Gender uses bit 8 and reads as 0 when absent.
    get { { var ___f = __Hotfix0_get_Gender; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); } return (_hasBits0 & 8) != 0 ? gender_ : GenderDefaultValue; }
    set { { var ___f = __Hotfix0_set_Gender; if (___f != null) { ___f.__Gen_Delegate_Imp451(this, value); return; } } _hasBits0 |= 8; gender_ = value; }
  }
  /// <summary>Gets whether the "gender" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasGender { get { { var ___f = __Hotfix0_get_HasGender; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 8) != 0; } }
  /// <summary>Clears the value of the "gender" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearGender() { { var ___f = __Hotfix0_ClearGender; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    _hasBits0 &= ~8;
  }

  /// <summary>Field number for the "role" field.</summary>
  public const int RoleFieldNumber = 7;
  private global::Player.Types.RoleType role_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Player.Types.RoleType Role {
    // Role uses bit 16; when absent it reads as RoleType.Ready from RoleDefaultValue.
    get { { var ___f = __Hotfix0_get_Role; if (___f != null) return ___f.__Gen_Delegate_Imp1099(this); } return (_hasBits0 & 16) != 0 ? role_ : RoleDefaultValue; }
    set { { var ___f = __Hotfix0_set_Role; if (___f != null) { ___f.__Gen_Delegate_Imp1100(this, value); return; } } _hasBits0 |= 16; role_ = value; }
  }
  /// <summary>Gets whether the "role" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasRole { get { { var ___f = __Hotfix0_get_HasRole; if (___f != null) return ___f.__Gen_Delegate_Imp117(this); } return (_hasBits0 & 16) != 0; } }
  /// <summary>Clears the value of the "role" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearRole() { { var ___f = __Hotfix0_ClearRole; if (___f != null) { ___f.__Gen_Delegate_Imp101(this); return;  } }
    _hasBits0 &= ~16;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) { { var ___f = __Hotfix0_Equals; if (___f != null) return ___f.__Gen_Delegate_Imp425(this, other); } return Equals(other as GameoverPlayer); }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GameoverPlayer other) { { var ___f = __Hotfix1_Equals; if (___f != null) return ___f.__Gen_Delegate_Imp425(this, other); }
    // Checked before the reference test, so x.Equals(null) is false even before any field is read.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared through their getters, so absent fields compare by their default values;
    // strings compare by content through the string == operator.
    if (UserId != other.UserId) return false;
    if (Score != other.Score) return false;
    if (Reward != other.Reward) return false;
    if (NickName != other.NickName) return false;
    if (HeadUrl != other.HeadUrl) return false;
    if (Gender != other.Gender) return false;
    if (Role != other.Role) return false;
    // The static object.Equals returns true when both sets are null and otherwise defers to
    // UnknownFieldSet's own equality.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() { { var ___f = __Hotfix0_GetHashCode; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); } var hash = 1;
    if (HasUserId) hash ^= UserId.GetHashCode();
    if (HasScore) hash ^= Score.GetHashCode();
    if (HasReward) hash ^= Reward.GetHashCode();
    if (HasNickName) hash ^= NickName.GetHashCode();
    if (HasHeadUrl) hash ^= HeadUrl.GetHashCode();
    if (HasGender) hash ^= Gender.GetHashCode();
    if (HasRole) hash ^= Role.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() { { var ___f = __Hotfix0_ToString; if (___f != null) return ___f.__Gen_Delegate_Imp105(this); } return pb::JsonFormatter.ToDiagnosticString(this); }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) { { var ___f = __Hotfix0_WriteTo; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, output); return; } }
    // Fields are written in ascending field-number order; each tag is (field number << 3) | wire
    // type, so 8 is field 1 as a varint and 34 is field 4 as a length-delimited string.
    if (HasUserId) {
      output.WriteRawTag(8);
      output.WriteInt32(UserId);
    }
    if (HasScore) {
      output.WriteRawTag(16);
      output.WriteInt32(Score);
    }
    if (HasReward) {
      output.WriteRawTag(24);
      output.WriteInt32(Reward);
    }
    if (HasNickName) {
      output.WriteRawTag(34);
      output.WriteString(NickName);
    }
    if (HasHeadUrl) {
      output.WriteRawTag(42);
      output.WriteString(HeadUrl);
    }
    if (HasGender) {
      output.WriteRawTag(48);
      output.WriteInt32(Gender);
    }
    if (HasRole) {
      output.WriteRawTag(56);
      // The enum goes on the wire as its int value, using the same varint encoding as the int
      // fields.
      output.WriteEnum((int) Role);
    }
    if (_unknownFields != null) {
      // Unknown fields go after the known ones, so data this class cannot interpret still survives
      // a read and write round trip.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() { { var ___f = __Hotfix0_CalculateSize; if (___f != null) return ___f.__Gen_Delegate_Imp450(this); }
    // Must count exactly the bytes WriteTo emits; every tag here is below 128, hence the 1 byte
    // each. For example, UserId = 300 costs 1 + 2 = 3 bytes, while a negative int32 takes a
    // 10-byte varint.
    var size = 0;
    if (HasUserId) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
    }
    if (HasScore) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
    }
    if (HasReward) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Reward);
    }
    if (HasNickName) {
      // ComputeStringSize covers the length prefix plus the UTF-8 bytes, matching WriteString.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
    }
    if (HasHeadUrl) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadUrl);
    }
    if (HasGender) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gender);
    }
    if (HasRole) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Role);
    }
    if (_unknownFields != null) {
      // Included so that the total matches the trailing write of the unknown fields in WriteTo.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GameoverPlayer other) { { var ___f = __Hotfix0_MergeFrom; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, other); return; } }
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only fields present in other overwrite this message, and going through the setters sets the
    // matching presence bits here too.
    if (other.HasUserId) {
      UserId = other.UserId;
    }
    if (other.HasScore) {
      Score = other.Score;
    }
    if (other.HasReward) {
      Reward = other.Reward;
    }
    if (other.HasNickName) {
      // HasNickName guarantees a non-null value, so the setter's null check cannot fire here.
      NickName = other.NickName;
    }
    if (other.HasHeadUrl) {
      HeadUrl = other.HeadUrl;
    }
    if (other.HasGender) {
      Gender = other.Gender;
    }
    if (other.HasRole) {
      Role = other.Role;
    }
    // Merges other's unknown fields into this one's instead of replacing them.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) { { var ___f = __Hotfix1_MergeFrom; if (___f != null) { ___f.__Gen_Delegate_Imp409(this, input); return; } }
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; a field that appears more than
    // once ends up with the last value read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed, including a known field number sent with a different wire type
          // (field 1 as length-delimited would be tag 10), is stored rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UserId = input.ReadInt32();
          break;
        }
        case 16: {
          Score = input.ReadInt32();
          break;
        }
        case 24: {
          Reward = input.ReadInt32();
          break;
        }
        case 34: {
          // Strings pass through the NickName setter, so reading sets presence exactly as direct
          // assignment does.
          NickName = input.ReadString();
          break;
        }
        case 42: {
          HeadUrl = input.ReadString();
          break;
        }
        case 48: {
          Gender = input.ReadInt32();
          break;
        }
        case 56: {
          // The integer is cast without a range check, so a value that RoleType does not name is
          // kept as a bare number.
          Role = (global::Player.Types.RoleType) input.ReadEnum();
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives each parse a fresh empty instance, which the parser then fills from the
  /// input.
  /// </summary>
  private static readonly pb::MessageParser<GameoverPlayer> _parser = new pb::MessageParser<GameoverPlayer>(() => new GameoverPlayer());
  private static readonly int UserIdDefaultValue = 0;
  private static readonly int ScoreDefaultValue = 0;
  private static readonly int RewardDefaultValue = 0;
  /// <summary>
  /// Absent strings read as "" through these defaults, never as null.
  /// </summary>
  private static readonly string NickNameDefaultValue = "";
  private static readonly string HeadUrlDefaultValue = "";
  private static readonly int GenderDefaultValue = 0;
  /// <summary>
  /// The one non-zero-looking default: an absent role reads as RoleType.Ready.
  /// </summary>
  private static readonly global::Player.Types.RoleType RoleDefaultValue = global::Player.Types.RoleType.Ready;

  /// <summary>
  /// These three return object's own Equals, GetHashCode and ToString, bypassing the overrides
  /// above.
  /// </summary>
  private bool BaseEquals(object other) {
    return base.Equals(other);
  }

  private int BaseGetHashCode() {
    return base.GetHashCode();
  }

  private string BaseToString() {
    return base.ToString();
  }

}

#endregion
