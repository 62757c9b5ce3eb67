using System;
using System.Configuration;
using System.Data.SqlClient;

namespace BraleBex.Tests.Support
{
    /// <summary>Direct SQL for the tests' own setup and checks, on the connection string the site uses.</summary>
    public static class Db
    {
        public static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["BraleBex"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static int Int(string sql, params object[] values)
        {
            return Convert.ToInt32(Scalar(sql, values));
        }

        /// <summary>A name no other test run has used, e.g. for a member.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
