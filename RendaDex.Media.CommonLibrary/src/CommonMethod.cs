/*
 * Provides two static helpers that share no state. One splits a semicolon-separated connection
 * string into a ConnectionStringModel. The other runs a command line through cmd.exe and reports
 * the outcome as a BusinessResultModel. A failure sets Result to false and puts either the
 * error-stream text or the exception message in Message.
 */
using RendaDex.Media.Model;
using RendaDex.Media.Model.BLL;
using System;
using System.Linq;

namespace RendaDex.Media.CommonLibrary
{
    public static class CommonMethod
    {
        /// <summary>
        /// 解析连接串
        /// </summary>
        public static ConnectionStringModel ParseConnectionString(string connStr)
        {
            ConnectionStringModel model = new ConnectionStringModel();
            string[] connArray = connStr.Split(';');
            foreach (string item in connArray)
            {
                if (item.Contains("server")) { model.Ip = item.Replace("server=", ""); }
                if (item.Contains("port")) { model.Port = item.Replace("port=", ""); }
                if (item.Contains("user id")) { model.User = item.Replace("user id=", ""); }
                if (item.Contains("password")) { model.Password = item.Replace("password=", ""); }
                if (item.Contains("database")) { model.Database = item.Replace("database=", ""); }
            }
            return model;
        }


        /// <summary>
        /// 执行cmd命令的方法
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static BusinessResultModel ExecuteCommand(string command)
        {
            BusinessResultModel result = new BusinessResultModel();
            System.Diagnostics.Process p = null;
            try
            {
                //实例一个Process类，启动一个独立进程    
                p = new System.Diagnostics.Process();
                //Process类有一个StartInfo属性，这个是ProcessStartInfo类，包括了一些属性和方法，下面我们用到了他的几个属性：   
                p.StartInfo.FileName = "cmd.exe";           //设定需要执行的程序  
                p.StartInfo.UseShellExecute = false;        //不使用系统外壳程序启动  
                p.StartInfo.CreateNoWindow = true;          //不显示程序窗口
                p.StartInfo.RedirectStandardOutput = true;  //重定向标准输出  
                p.StartInfo.RedirectStandardInput = true;   //重定向标准输入
                p.StartInfo.RedirectStandardError = true;   //重定向错误输出                                                                        
                p.Start();
                // Standard output is consumed asynchronously and not stored, so only the error
                // stream decides the result.
                p.BeginOutputReadLine();
                // Appending "& Exit" closes cmd once the command ends, which lets ReadToEnd and
                // WaitForExit return.
                p.StandardInput.WriteLine(command+ " & Exit ");
                p.StandardInput.AutoFlush = true;
                
                // Any non-blank error text counts as failure; the exit code is never checked.
                string errorOutput = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (!string.IsNullOrWhiteSpace(errorOutput))
                {
                    result.Result = false;
                    result.Message = errorOutput;
                    return result;
                }
                result.Result = true;
                return result;
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = ex.Message;
                return result;
            }
            finally
            {
                // Runs on every path, including the early returns and the catch.
                if (p != null) p.Dispose();
            }
        }
    }
}
