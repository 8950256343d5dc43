/*
 * Holds fixed LiteDB database settings: file name, password, cache size, an unbounded size limit
 * and a one-minute timeout.
 */
using System;

public class LiteDBCfg
{
    public const string DB_NAME = "yoyoDB.db";

    public const string password = "DB_PASSWORD_PLACEHOLDER";

    public const int CacheSize = 5000;

    public const Int64 LimitSize = Int64.MaxValue;

    public static TimeSpan Timeout = TimeSpan.FromMinutes(1);

    public LiteDBCfg() {
        // When the XLua bridge is assigned, the constructor passes itself to it; otherwise
        // construction does nothing.
        if (_c__Hotfix0_ctor != null)  _c__Hotfix0_ctor.__Gen_Delegate_Imp101(this); return;
    }
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
}
