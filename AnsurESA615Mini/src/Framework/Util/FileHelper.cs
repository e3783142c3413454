/*
 * Reads a whole text file into a FileEntity. When the file exists and is read, Status is true and
 * FileContent holds its text. When the file is missing or reading throws, Status is false and
 * FileContent is an empty string.
 */
using AnsurESA615Mini.Framework.Entities;
using System;
using System.IO;

namespace AnsurESA615Mini.Framework.Util
{
    /// <summary>
    /// 文件操作類
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// 讀取指定路徑文件的內容
        /// </summary>
        /// <param name="strFilePath">文件路徑</param>
        /// <returns></returns>
        public static FileEntity ReadFileContent(string strFilePath)
        {
            // The reader is declared outside the try so the catch block can close it if ReadToEnd
            // throws after the file was opened.
            StreamReader stream = null;
            FileEntity fileEntity = new FileEntity();

            try
            {
                // A missing file is handled as a plain failure result rather than as an exception.
                if (File.Exists(strFilePath))
                {
                    stream = new StreamReader(strFilePath);

                    fileEntity.FileContent = stream.ReadToEnd();
                    fileEntity.Status = true;

                    stream.Close();
                }
                else
                {
                    fileEntity.FileContent = String.Empty;
                    fileEntity.Status = false;
                }

                return fileEntity;
            }
            catch (Exception)
            {
                if (stream != null)
                {
                    stream.Close();
                }

                fileEntity.FileContent = String.Empty;
                fileEntity.Status = false;

                return fileEntity;
            }
        }
    }
}
