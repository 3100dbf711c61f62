using System;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    /// <summary>
    /// Runs SQL on the database that db/start.sh prepares, for tests to clear and fill their tables.
    /// </summary>
    public static class Db
    {
        public static void Run(string sql, params object[] values)
        {
            using var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEBEX_DB")
                ?? "Host=localhost;Username=postgres;Password=postgres;Database=peldebex");
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            foreach (var value in values)
            {
                command.Parameters.Add(new NpgsqlParameter { Value = value });
            }
            command.ExecuteNonQuery();
        }
    }
}
