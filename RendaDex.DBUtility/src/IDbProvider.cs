using System.Data;
using System.Data.Common;

namespace RendaDex.DBUtility
{
    /// <summary>
    /// A database provider of DbHelper: its factory, how it makes parameters and how it quotes names.
    /// </summary>
    public interface IDbProvider
    {
        DbProviderFactory Factory { get; }

        DbParameter MakeParameter(string parameterName, DbType dbType, int size);

        string TablePrefix { get; }

        string TableSuffix { get; }

        string FieldPrefix { get; }

        string FieldSuffix { get; }

        string ParameterPrefix { get; }

        string BuildConnectionString(string connectionString);
    }
}
