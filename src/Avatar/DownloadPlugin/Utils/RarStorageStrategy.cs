/*
 * Implements IResStorageStrategy with an UnCompress that throws NotSupportedException on every
 * call, so it extracts nothing. DownCompressOperation creates the zip strategy, not this one.
 */
using System;

namespace Avatar.DownloadPlugin.Utils
{
    public class RarStorageStrategy : IResStorageStrategy
    {
        #region Data

        #endregion

        #region Property

        #endregion

        #region Event

        #endregion

        #region ctor and dotor

        #endregion

        #region override function

        #endregion

        #region static function

        #endregion

        #region function

        /// <summary>
        /// Every call ends in the exception; it never returns true or false.
        /// </summary>
        public bool UnCompress(string sourceFile, string destinationFile)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Callback

        #endregion

        #region private

        #endregion
    }
}
