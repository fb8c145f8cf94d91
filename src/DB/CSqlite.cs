/*
 * Keeps one connection, opened on first use, and an optional transaction that every query and
 * statement joins. The first statement opens the file; when the file is new, it creates the folder
 * and runs DB\Schema.sql inside a transaction. Callers wrap related statements in BeginTransaction
 * followed by Commit or Rollback. Close drops the connection, and the next call opens it again.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace SqliteAccess
{
    /// <summary>
    /// The program's one SQLite connection, shared by every class under DB/. The database file
    /// is db\ZENTEDOR.db beside the program, or the file that the ZENTEDOR_DB environment
    /// variable names; a missing file is made from DB\Schema.sql.
    /// </summary>
    class CSqlite
    {
        private static CSqlite m_Obj = null;
        public static CSqlite getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CSqlite();
            }
            return m_Obj;
        }

        private SqliteConnection m_Conn = null;
        private SqliteTransaction m_Trans = null;

        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string getAppDir()
        {
            return Path.GetDirectoryName(typeof(CSqlite).Assembly.Location);
        }

        /// <summary>
        /// 数据库文件
        /// </summary>
        public static string getDbFile()
        {
            string sFile = Environment.GetEnvironmentVariable("ZENTEDOR_DB");
            if (string.IsNullOrEmpty(sFile))
            {
                sFile = Path.Combine(getAppDir(), "db", "ZENTEDOR.db");
            }
            // A relative ZENTEDOR_DB value is resolved against the current working directory, not
            // against the program folder.
            return Path.GetFullPath(sFile);
        }

        private SqliteConnection getConn()
        {
            // Close sets m_Conn to null, so the next call after Close opens the file again.
            if (m_Conn != null) return m_Conn;

            string sFile = getDbFile();
            // The check must come before Open, because opening a missing SQLite file creates it.
            bool blnNew = !File.Exists(sFile);
            if (blnNew)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            }
            SqliteConnection Conn = new SqliteConnection("Data Source=" + sFile);
            Conn.Open();
            if (blnNew)
            {
                // 新建数据库：执行建表脚本，失败时删除不完整的文件
                try
                {
                    // The script is read from the DB folder beside the program, even when
                    // ZENTEDOR_DB points elsewhere. The whole script runs as one command.
                    string sql = File.ReadAllText(Path.Combine(getAppDir(), "DB", "Schema.sql"));
                    using (SqliteTransaction Trans = Conn.BeginTransaction())
                    using (SqliteCommand Cmd = new SqliteCommand(sql, Conn, Trans))
                    {
                        Cmd.ExecuteNonQuery();
                        Trans.Commit();
                    }
                }
                catch
                {
                    // Closing first frees the file so that File.Delete can remove it. The
                    // exception then goes on to the caller, and the next call starts again with a
                    // missing file.
                    Conn.Close();
                    File.Delete(sFile);
                    throw;
                }
            }
            // m_Conn is stored only after the schema has succeeded, so a failed creation leaves no
            // connection behind.
            m_Conn = Conn;
            return m_Conn;
        }

        public DataTable ExecuteQueryTable(string sql)
        {
            DataTable tb = new DataTable();
            // m_Trans is null outside a transaction, and then the command runs on its own.
            using (SqliteCommand Cmd = new SqliteCommand(sql, getConn(), m_Trans))
            using (SqliteDataAdapter Adapter = new SqliteDataAdapter(Cmd))
            {
                Adapter.Fill(tb);
            }
            return tb;
        }

        /// <summary>
        /// 返回受影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            using (SqliteCommand Cmd = new SqliteCommand(sql, getConn(), m_Trans))
            {
                return Cmd.ExecuteNonQuery();
            }
        }

        public void BeginTransaction()
        {
            m_Trans = getConn().BeginTransaction();
        }

        public void Commit()
        {
            // Commit and Rollback need an earlier BeginTransaction, because m_Trans is null
            // otherwise. Both set it back to null, so later statements run outside any
            // transaction.
            m_Trans.Commit();
            m_Trans = null;
        }

        public void Rollback()
        {
            m_Trans.Rollback();
            m_Trans = null;
        }

        /// <summary>
        /// Closes the file, so that it can be replaced; the next statement opens it again.
        /// </summary>
        public void Close()
        {
            if (m_Conn != null)
            {
                m_Conn.Close();
                m_Conn = null;
            }
        }
    }
}
