/*
 * Keeps houses and their meters in tHouse. Every read goes through getListDB, which joins in the
 * BillCode and UserName of the house's open bill, so each result shows whether someone currently
 * occupies the house. Lookups copy the first matching row into a THouse that the caller supplies.
 * Add, Upd and Del report success only when exactly one row changes.
 */
using System;
using System.Linq;
using System.Data;

namespace ZENTEDOR.DB
{
    class CHouseDB
    {
        private SqliteAccess.CSqlite m_SQLite = SqliteAccess.CSqlite.getClass();

        private static CHouseDB m_Obj = null;
        public static CHouseDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CHouseDB();
            }

            return m_Obj;
        }

        private static string SqlStr(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public DataTable getListDB(string sFilter = "")
        {
            // Only open bills join, so a house with none gets NULL BillCode and UserName. A house
            // with several open bills appears once per bill. Filters must qualify HouseNO as
            // t1.HouseNO, because both sides carry that column.
            string sql = " Select t1.*, t2.BillCode as BillCode, t2.UserName as UserName \r\n                                from tHouse as t1 left join \r\n                                (select BillCode, UserName, HouseNo from tBill where billstate = 0) \r\n                                as t2 on t1.HouseNO = t2.HouseNo Where 1=1 {0} ";
            sql = string.Format(sql, sFilter);

            return m_SQLite.ExecuteQueryTable(sql);
        }

        //提取分类中的房表户列表
        public DataTable getListByGroupID(int groupID, string slHouseNo = "")
        {
            // A non-blank house number adds a substring match: for example, 12 matches 12, 112 and
            // 1201.
            string sFilter = " and groupID ={0} ";
            sFilter = string.Format(sFilter, groupID);

            if (!slHouseNo.Trim().Equals(""))
            {
                sFilter += string.Format(" and t1.HouseNO like '%{0}%' ", SqlStr(slHouseNo.Trim()));
            }

            return getListDB(sFilter);
        }

        //按门牌提取房表户列表
        public DataTable getListByHouseNO(string slHouseNo)
        {
            string sFilter = "";
            // A blank or whitespace-only input applies no filter and returns every house.
            if (!slHouseNo.Trim().Equals(""))
            {
                sFilter = string.Format(" and t1.HouseNO like '%{0}%' ", SqlStr(slHouseNo.Trim()));
            }

            return getListDB(sFilter);
        }


        //通过门牌查询房表户表表
        public bool getHouseByNO(string HouseNO, ref THouse House)
        {
            // Exact match. The caller's THouse object is filled in, not replaced, so it must
            // already exist. A DBNull in any copied column makes Convert throw.
            string sql = string.Format(" and t1.HouseNO = '{0}'", SqlStr(HouseNO));
            DataTable tb = getListDB(sql);

            if (tb.Rows.Count < 1) return false;

            DataRow dr = tb.Rows[0];

            House.HouseID = Convert.ToUInt32(dr["HouseID"]);
            House.HouseNO = Convert.ToString(dr["HouseNO"]);
            House.MeterSN = Convert.ToUInt32(dr["MeterSN"]);
            House.MeterModel = Convert.ToByte(dr["MeterModel"]);
            House.GroupID = Convert.ToInt32(dr["GroupID"]);

            return true;
        }

        //通过表号查询房表户表
        public bool getHouseBySN(string MeterSN, ref THouse House)
        {
            // MeterSN is compared as quoted text.
            string sql = string.Format(" and t1.MeterSN = '{0}'", SqlStr(MeterSN));
            DataTable tb = getListDB(sql);

            if (tb.Rows.Count < 1) return false;

            DataRow dr = tb.Rows[0];

            House.HouseID = Convert.ToUInt32(dr["HouseID"]);
            House.HouseNO = Convert.ToString(dr["HouseNO"]);
            House.MeterSN = Convert.ToUInt32(dr["MeterSN"]);
            House.MeterModel = Convert.ToByte(dr["MeterModel"]);
            House.GroupID = Convert.ToInt32(dr["GroupID"]);

            return true;
        }


        public bool ExsitHouseNO(string HouseNO)
        {
            string sql = " and t1.HouseNO = '{0}'";
            sql = string.Format(sql, SqlStr(HouseNO));
            DataTable tb = getListDB(sql);

            return tb.Rows.Count > 0;
        }

        //门牌是否已被自有账户使用
        public bool HouseHasRen(string HouseNO)
        {
            string sql = string.Format(" and t1.HouseNO = '{0}'", SqlStr(HouseNO));
            DataTable tb = getListDB(sql);

            if (tb.Rows.Count < 1) return false;

            // With no open bill, the left join yields NULL, Convert.ToString turns it into "", and
            // the result is false.
            string UserName = Convert.ToString(tb.Rows[0]["UserName"]);

            return !UserName.Trim().Equals("");
        }
        public bool Add(THouse House)
        {
            // MeterSN is written quoted, while MeterModel and GroupID are written as bare numbers.
            string sql = " Insert into tHouse ( HouseNO, MeterSN, MeterModel, GroupID )\r\n                            Values ('{0}', '{1}', {2}, {3} ) ";
            sql = string.Format(sql, SqlStr(House.HouseNO), House.MeterSN, House.MeterModel, House.GroupID);

            int effs = m_SQLite.ExecuteNonQuery(sql);

            return 1 == effs;
        }

        public bool Upd(THouse House)
        {
            // Keyed by HouseNO, and only the meter fields change. GroupID and HouseNO stay as they
            // were.
            string sql = " Update tHouse set MeterSN = '{0}', MeterModel = '{1}' \r\n                            where HouseNO = '{2}' ";
            sql = string.Format(sql, House.MeterSN, House.MeterModel, SqlStr(House.HouseNO));
            int effs = m_SQLite.ExecuteNonQuery(sql);

            return 1 == effs;
        }

        //删除门牌
        public bool Del(string HouseNO)
        {
            // Removes only the house row; bills that name this house number are left untouched.
            string sql = " Delete from tHouse where HouseNO = '{0}' ";
            sql = string.Format(sql, SqlStr(HouseNO));

            int effs = m_SQLite.ExecuteNonQuery(sql);

            return 1 == effs;
        }


        //获取门牌状态
        public string getStatusName(Byte State)
        {
            // State 0 maps to the S_FREE text and 1 to S_NOFREE. Any other value gives "".
            switch (State)
            {
                case 0:
                    return CConfig.getStrText(Constant.EStrText.S_FREE);
                case 1:
                    return CConfig.getStrText(Constant.EStrText.S_NOFREE);
            }

            return "";
        }
    }
}
