/*
 * Opens SQLite connections for the data layer and turns its queries and changes into DataSets or
 * short result strings. Open creates the database from the schema script on first use, under a
 * lock, and Connect turns on foreign keys and a busy timeout for each connection. Set reads every
 * result set into buffered rows so that ColumnType can pick one .NET type per column before the
 * DataTable is built. Change runs a caller's Exec and Scalar calls in one transaction and turns a
 * Refusal or a constraint error into the text the pages expect. ParseDate, ShowDate and Iso move
 * dates between the page form and the stored text form.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;

namespace NsCAPDAL
{
    /// <summary>The one way the DAL opens the database: SQLite through Mono.Data.Sqlite. The file's
    /// path is the CAP_DB environment variable or the CAPDatabase setting; a missing file is created
    /// from App_Data/schema.sql.</summary>
    internal static class CAPDb
    {
        /// <summary>
        /// Serializes the check-and-create in Open, so two first requests cannot both run the
        /// schema script.
        /// </summary>
        static readonly object sync = new object();

        static string DbPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("CAP_DB");
                if (string.IsNullOrEmpty(path)) path = ConfigurationManager.AppSettings["CAPDatabase"];
                // Path.Combine returns a rooted path unchanged, so an absolute setting is used as
                // is and a relative one resolves under the application root.
                return Path.Combine(HttpRuntime.AppDomainAppPath, path);
            }
        }

        internal static SqliteConnection Open()
        {
            string path = DbPath;
            lock (sync)
            {
                // The schema runs only when the file is absent; an existing file is opened as it
                // is, even if it is empty.
                if (!File.Exists(path))
                {
                    string schema = File.ReadAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "schema.sql"));
                    using (SqliteConnection c = Connect(path))
                    using (SqliteCommand cmd = new SqliteCommand(schema, c))
                        cmd.ExecuteNonQuery();
                }
            }
            return Connect(path);
        }

        static SqliteConnection Connect(string path)
        {
            SqliteConnection con = new SqliteConnection("Data Source=" + path + ";Version=3;");
            con.Open();
            // SQLite keeps foreign_keys per connection, so it must be set on every open; without
            // it Change could never answer "547". A busy_timeout of 5000 ms waits for another
            // connection's lock instead of failing at once.
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 5000;", con))
                cmd.ExecuteNonQuery();
            return con;
        }

        internal static SqliteCommand Command(SqliteConnection con, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, con);
            // Parameters are named by position: args[0] binds @p0, args[1] binds @p1. A null binds
            // as SQL NULL, and the SQL may use one @pN several times.
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Runs a query whose values are @p0, @p1…; one table a result set.</summary>
        internal static DataSet Set(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, args))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                // Each statement that returns rows gives one table, so a two-statement query such
                // as ShowEmployeeCheckList's yields Tables[0] and Tables[1].
                do
                {
                    // Rows are buffered because a column's type can only be chosen after all of
                    // its values have been seen.
                    List<object[]> rows = new List<object[]>();
                    while (r.Read())
                    {
                        object[] values = new object[r.FieldCount];
                        r.GetValues(values);
                        rows.Add(values);
                    }
                    DataTable dt = new DataTable();
                    for (int i = 0; i < r.FieldCount; i++)
                        dt.Columns.Add(r.GetName(i), ColumnType(rows, i));
                    foreach (object[] values in rows) dt.Rows.Add(values);
                    ds.Tables.Add(dt);
                } while (r.NextResult());
            }
            return ds;
        }

        /// <summary>The type of a column's values: SQLite types each value, not the column.</summary>
        static Type ColumnType(List<object[]> rows, int i)
        {
            Type type = null;
            // Example: 3 (long), 2.5 (double) and NULL give double; 3 and "x" give string; a
            // column with no rows or only NULLs gives string.
            foreach (object[] values in rows)
            {
                if (values[i] == DBNull.Value) continue;
                Type t = values[i].GetType();
                if (type == null || type == t) type = t;
                else if ((type == typeof(long) || type == typeof(double)) && (t == typeof(long) || t == typeof(double))) type = typeof(double);
                else return typeof(string);
            }
            return type ?? typeof(string);
        }

        internal static DataTable Table(string sql, params object[] args)
        {
            // Any result sets after the first are dropped.
            return Set(sql, args).Tables[0];
        }

        /// <summary>Runs statements in one transaction: "" when done, else the reason. A name that
        /// exists answers "2627" and a row still in use "547", as the pages expect.</summary>
        internal static string Change(Action<SqliteConnection> work)
        {
            // If work throws, the transaction is disposed without Commit, so none of its
            // statements are kept. Exceptions other than these two types pass on to the caller.
            try
            {
                using (SqliteConnection con = Open())
                using (SqliteTransaction tx = con.BeginTransaction())
                {
                    work(con);
                    tx.Commit();
                }
                return "";
            }
            catch (Refusal ex)
            {
                return ex.Message;
            }
            catch (SqliteException ex)
            {
                if (ex.Message.Contains("UNIQUE")) return "2627";
                if (ex.Message.Contains("FOREIGN KEY")) return "547";
                // The mapping works on the message text; any other SQLite error returns its
                // message unchanged.
                return ex.Message;
            }
        }

        /// <summary>A change that the rules refuse, with the reason the page shows.</summary>
        internal class Refusal : Exception
        {
            internal Refusal(string reason) : base(reason) { }
        }

        internal static object Scalar(SqliteConnection con, string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(con, sql, args))
                return cmd.ExecuteScalar();
        }

        /// <summary>"dd-MMM-yyyy" (as General.DateConversion gives) → the date.</summary>
        internal static DateTime ParseDate(string date)
        {
            // Only that exact form is read, in the invariant culture; any other form throws
            // FormatException.
            return DateTime.ParseExact(date.Trim(), "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>A stored "yyyy-MM-dd" → "dd-MMM-yyyy", the form ParseDate reads.</summary>
        internal static string ShowDate(object iso)
        {
            return DateTime.Parse(iso.ToString(), System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Stored dates are text "yyyy-MM-dd".</summary>
        internal static string Iso(DateTime date)
        {
            // Fixed-width text sorts in date order, which the SQL range tests and the ordinal
            // comparisons of holiday dates depend on.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static int Exec(SqliteConnection con, string sql, params object[] args)
        {
            // Returns the number of rows changed; callers use 0 to raise a Refusal.
            using (SqliteCommand cmd = Command(con, sql, args))
                return cmd.ExecuteNonQuery();
        }
    }
}
