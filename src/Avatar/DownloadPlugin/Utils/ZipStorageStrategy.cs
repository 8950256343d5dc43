/*
 * Extracts a zip archive into a folder through ZipFileUtil, turning any exception into a false
 * result after logging a warning.
 */
using System;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Avatar.DownloadPlugin.Utils
{
    public class ZipStorageStrategy : IResStorageStrategy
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

        public bool UnCompress(string sourceFile, string destinationFile)
        {
            // Sets SharpZipLib's static code page to UTF-8 before extracting, so entry names are
            // read as UTF-8. The setting applies to the whole process, not just this call.
            ZipStrings.CodePage = Encoding.UTF8.CodePage;
            var ret = false;
            try
            {
                // The result is whatever ZipFileUtil reports; when it throws, the default of false
                // is returned.
                ret = ZipFileUtil.UnZip(sourceFile, destinationFile);
            }
            catch (Exception e)
            {
                NorrovelDebug.WarningRed("UnCompress 解压失败");
            }

            return ret;
        }

        #endregion

        #region Callback

        #endregion

        #region private

        #endregion
    }
}
