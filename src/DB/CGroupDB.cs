/*
 * Creates, lists, renames and deletes house groups in the tHouseGroup table through the shared
 * CSqlite object, and hands out a single instance through getClass.
 */
using System;
using System.Linq;
using System.Data;

using ZENTEDOR;

namespace ZENTEDOR.DB
{
    class CGroupDB
    {
        private SqliteAccess.CSqlite m_SQLite = SqliteAccess.CSqlite.getClass();

        private static CGroupDB m_Obj = null;
        public static CGroupDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CGroupDB();
            }

            return m_Obj;
        }

        private static string SqlStr(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Any filter must be empty or start with " and ", because it is appended after "where
        /// 1=1".
        /// </summary>
        public DataTable getList(string sFilter = "")
        {
            string sql = " Select * from tHouseGroup where 1=1 {0} ";
            sql = string.Format(sql, sFilter);

            return m_SQLite.ExecuteQueryTable(sql);
        }


        /// <summary>
        /// Always returns true, whatever the number of rows affected. Del and Upd behave the same
        /// way.
        /// </summary>
        public bool Add(TGroupDB Data)
        {
            string sql = " Insert into tHouseGroup(GroupName) Values( '{0}') ";
            sql = string.Format(sql, SqlStr(Data.GroupName));
            m_SQLite.ExecuteNonQuery(sql);

            return true;
        }

        //获得最新添加的分类
        public int getLastGoupID()
        {
            // Returns the largest GroupID, or 0 when no group exists.
            string sql = " Select GroupID from tHouseGroup Order by GroupID DESC limit 1 ";
            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            if (tb.Rows.Count< 1)
            {
                return 0;
            }
            else
            return Convert.ToInt32(tb.Rows[0]["GroupID"]);
        }

        public bool Del(int GroupID)
        {
            string sql = " Delete from tHouseGroup where GroupID = {0} ";
            sql = string.Format(sql, GroupID);
            m_SQLite.ExecuteNonQuery(sql);

            return true;
        }

        public bool Upd(TGroupDB Data)
        {
            string sql = " Update tHouseGroup Set GroupName = '{0}' where GroupID = {1} ";
            sql = string.Format(sql, SqlStr(Data.GroupName), Data.GroupID);
            m_SQLite.ExecuteNonQuery(sql);

            return true;
        }

        public TGroupDB get(int GroupID)
        {
            string sql = " and GroupID = {0} ";
            TGroupDB oRs = new TGroupDB();

            sql = string.Format(sql, GroupID);
            DataTable Tb = getList(sql);
            // When no row matches, the result carries GroupID 0 and a GroupName that was never
            // assigned, so callers test GroupID to tell "not found".
            oRs.GroupID = 0;

            if (Tb.Rows.Count > 0)
            {
                oRs.GroupID = Convert.ToInt32(Tb.Rows[0]["GroupID"]);
                oRs.GroupName = Convert.ToString(Tb.Rows[0]["GroupName"]);
            }

            return oRs;
        }
    }
}
