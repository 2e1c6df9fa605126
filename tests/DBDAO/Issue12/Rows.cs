using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;

namespace RendaDex.Tests.DBDAO.Issue12
{
    /// <summary>Unique ids, and rows put straight into tables that no DAO of issue 12 writes.</summary>
    static class Rows
    {
        public static string Id() { return Guid.NewGuid().ToString("D"); }
    }
}
