/*
 * Exception type that writes its message to the red error log as soon as it is constructed, before
 * any catch sees it.
 */
using System;
using XLua;

namespace Avatar.DownloadPlugin.Db
{
    /// <summary>
    /// 自定义异常
    /// </summary>
    [Hotfix]
    public class FileDatabaseException : SystemException
    {
        public FileDatabaseException(string message) : base(message)
        {
            NorrovelDebug.ErrorRed(message);
        }
    }
}
