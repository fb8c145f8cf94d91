/*
 * Keeps operator accounts in tLogin: listing, lookup by user name, adding, password change and
 * deletion, through one shared instance. Authorization holds C_Operator_ADMIN or C_Operator_Ordi.
 * The admin account cannot be deleted through Del.
 */
using System;
using System.Linq;
using System.Data;

namespace ZENTEDOR.DB
{
    class CLoginDB
    {
        public static CLoginDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CLoginDB();
            }

            return m_Obj;
        }

        public const Byte C_Operator_ADMIN = 1;
        public const Byte C_Operator_Ordi = 0;

        private SqliteAccess.CSqlite m_SQLite = SqliteAccess.CSqlite.getClass();
        private static CLoginDB m_Obj = null;

        private static string SqlStr(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Any filter must be empty or start with " and ".
        /// </summary>
        public DataTable getList(string sFilter = "")
        {
            string sql = " Select * from tLogin where 1=1 {0}";
            sql = string.Format(sql, sFilter);

            return m_SQLite.ExecuteQueryTable(sql);
        }


        public DataTable getListByUser(string LoginUser)
        {
            string sFilter = " and LoginUser = '{0}' ";
            sFilter = string.Format(sFilter, SqlStr(LoginUser));

            return  getList(sFilter);
        }

        public string []getLoginUserList()
        {
            DataTable tb = getList("");
            // The array is sized to the row count and filled in query order, so it is empty when
            // there are no accounts.
            string []aResult = new string[tb.Rows.Count];

            int sn = 0;
            foreach (DataRow dr in tb.Rows)
            {
                aResult[sn++] = Convert.ToString(dr["LoginUser"]);
            }

            return aResult;

        }

        public bool getLoginByUser(string LoginUser, ref TLogin Login)
        {
            DataTable tb = getListByUser(LoginUser);

            // Only the first matching row is used, and the caller's TLogin is filled in place.
            if (tb == null || tb.Rows.Count<1)
                return false;

            DataRow dr = tb.Rows[0];
            Login.LoginUser = Convert.ToString(dr["LoginUser"]);
            Login.LoginPWD = Convert.ToString(dr["LoginPWD"]);
            Login.Authorization = Convert.ToByte(dr["Authorization"]);
            return true;
        }

        public bool ExistUser(string LoginUser)
        {
            DataTable tb = getListByUser(LoginUser);
            return tb.Rows.Count > 0;
        }

        public bool Add(TLogin login)
        {
            string sql = " Insert into tLogin(LoginUser, LoginPWD, Authorization ) Values('{0}', '{1}', {2}) ";
            sql = string.Format(sql, SqlStr(login.LoginUser), SqlStr(login.LoginPWD), login.Authorization);

            int effs = m_SQLite.ExecuteNonQuery(sql);
            return effs == 1;

        }
        public bool Upd(TLogin login)
        {
            // Changes only the password. Authorization stays as it was.
            string sql = " Update tLogin set LoginPWD = '{0}' where LoginUser = '{1}' ";
            sql = string.Format(sql, SqlStr(login.LoginPWD), SqlStr(login.LoginUser));

            int effs = m_SQLite.ExecuteNonQuery(sql);
            return effs == 1;
        }

      
        //删除账号
        public bool Del(string  LoginUser)
        {
            string sql = " Delete from  tLogin  where LoginUser = '{0}' ";
            sql = string.Format(sql, SqlStr(LoginUser));

            // The SQL is built first but runs only after this check. The check trims and
            // lowercases the name, so " Admin " is refused as well.
            if (LoginUser.Trim().ToLower().Equals("admin"))
                return false;

            int effs = m_SQLite.ExecuteNonQuery(sql);
            return effs == 1;
        }
    }
}
