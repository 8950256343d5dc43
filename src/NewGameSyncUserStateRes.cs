/// <summary>
/// Pairs a user id with a numeric status value.
/// </summary>
public class NewGameSyncUserStateRes {
	public long userId;
	public int status;
}
