using System;
using LiteDB;

/// <summary>
/// Opens the database file in the constructor and releases it in Dispose, so each instance holds
/// one open file.
/// </summary>
public abstract class AbsConnected : IDisposable
{
	protected LiteDatabase db;

	protected ConnectionString connectedCfg;

	public AbsConnected(string filename)
	{
		connectedCfg = new ConnectionString(filename);
		connectedCfg.Password = "DATABASE_PASSWORD_PLACEHOLDER";
		// LiteDB 5 has no cache size and sets no size limit by default; its timeout is a pragma.
		db = new LiteDatabase(connectedCfg);
		db.Pragma("TIMEOUT", (int) LiteDBCfg.Timeout.TotalSeconds);
	}

	public void Dispose()
	{
		// Dispose can run more than once, but db is never set to null afterwards.
		if (db != null)
		{
			db.Dispose();
		}
	}
}
