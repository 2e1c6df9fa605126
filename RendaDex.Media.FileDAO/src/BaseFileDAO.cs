/*
 * Base for the file-backed DAOs: each subclass supplies a TableName, and its records live under
 * logs\FileDAO\TableName in the application base directory, one JSON file per record, through
 * JsonHelper. GetTableDirectory builds and creates that folder, and its DateTime overload adds a
 * day subfolder named by FormatDateTime. Log writes diagnostic lines to a separate logs\dao folder
 * per day.
 */
using RendaDex.Media.Serialization;
using System;
using System.Data.Common;
using System.IO;

namespace RendaDex.Media.FileDAO
{
    public abstract class BaseFileDAO
    {
        protected abstract string TableName { get; }

        protected string NewID()
        {
            // The "D" format gives 32 hex digits in hyphenated groups, which the DAOs use directly
            // as file names.
            return Guid.NewGuid().ToString("D");
        }

        protected void Log(string log)
        {
            var directoryStr = string.Format("{0}{1}\\{2}\\{3}", AppDomain.CurrentDomain.BaseDirectory, "logs", "dao", DateTime.Now.ToString("yyyyMMdd"));
            // The log file is named by ToString, which for these classes is the full type name, so
            // each DAO type has its own log file per day.
            var fileName = this.ToString();
            if (!Directory.Exists(directoryStr))
            {
                Directory.CreateDirectory(directoryStr);
            }

            try
            {
                StreamWriter sw = File.AppendText(directoryStr + "\\" + fileName);
                sw.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), log));
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }
        }

        protected void Write(string file, object model)
        {
            var directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var jsonText = JsonHelper.SerializeObject(model, false);
            // Appends rather than overwrites, so a file holds a single JSON text only while each
            // id is new, as it is with the GUIDs from NewID.
            File.AppendAllText(file, jsonText);
        }

        protected T Read<T>(string file)
        {
            var jsonText = File.ReadAllText(file);
            return JsonHelper.DeserializeObject<T>(jsonText);
        }

        protected string GetTableDirectory()
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            var filePath = basePath + "logs\\FileDAO\\" + TableName;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            return filePath;
        }

        protected string GetTableDirectory(DateTime dateTime)
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            var filePath = basePath + "logs\\FileDAO\\" + TableName;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            filePath = Path.Combine(filePath,FormatDateTime(dateTime));
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            return filePath;
        }

        protected string FormatDateTime(DateTime dateTime)
        {
            // The parts are not zero-padded, so month 3 and day 7 give year-3-7; writers and
            // readers must both build folder names here to agree.
            return $"{dateTime.Year}-{dateTime.Month}-{dateTime.Day}";
        }
    }
}
