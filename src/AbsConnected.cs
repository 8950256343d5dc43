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
		connectedCfg.CacheSize = 5000;
		connectedCfg.Timeout = LiteDBCfg.Timeout;
		// With long.MaxValue as the limit, the file size is effectively never capped.
		connectedCfg.LimitSize = long.MaxValue;
		db = new LiteDatabase(connectedCfg);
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
