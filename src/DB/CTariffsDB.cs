/*
 * Manages tariff time slots stored in tTariffs through the shared CSqlite instance and turns them
 * into display text and a two-block tariff card image. getList is the common source: getCount,
 * getDescript(), getCardBuf() and getParam all read it, ordered by start time. SaveData replaces
 * the stored slots by deleting every row and inserting each row of the given DataTable. Add2TB
 * only appends to an in-memory table; nothing reaches the database until SaveData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SqliteAccess;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 定义费率信息管理
    /// </summary>
    class CTariffsDB
    {
        public static int Max_Count = 8;
        private static CTariffsDB m_Obj = null;

        /// <summary>
        /// 获取本实体类的唯一实例
        /// </summary>
        /// <returns></returns>
        public static CTariffsDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CTariffsDB();
            }
            return m_Obj; 
        }

        #region ====================== 私有方法和属性 ============================
        private CSqlite m_SQLite = CSqlite.getClass();


        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public DataTable getList()
        {
            // Rows come back ordered by start hour, then start minute, which fixes the order of
            // card entries and description parts.
            string sql = " Select * from tTariffs Order by StartTime_Hour, StartTime_Min ";
            DataTable tb = m_SQLite.ExecuteQueryTable(sql);
            return tb;
        }

        /// <summary>
        /// 获取列表数
        /// </summary>
        /// <returns></returns>
        public int getCount()
        {
            // Runs the full query and counts the rows.
            DataTable tb = getList();
            return tb.Rows.Count;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public bool Add(CTariffs tariffs)
        {
            string sql = @" Insert into tTariffs(RateNO, StartTime_Hour, StartTime_Min, 
                                EndTime_Hour, EndTime_Min) Values({0}, {1}, {2}, {3}, {4}) ";
            // All five values are unsigned integers formatted straight into the SQL; AutoID is not
            // supplied here.
            sql = string.Format(sql, new object[] { tariffs.RateNO, tariffs.StartTime_Hour,
                            tariffs.StartTime_Min,tariffs.EndTime_Hour, tariffs.EndTime_Min});

            int Ret = m_SQLite.ExecuteNonQuery(sql);
            return (Ret == 1);
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public bool Del(uint AutoID)
        {
            // Deletes by AutoID and reports true only when exactly one row was removed.
            string sql = " Delete from tTariffs Where AutoID = {0} ";
            sql = string.Format(sql, AutoID);

            int Ret = m_SQLite.ExecuteNonQuery(sql);
            return (Ret == 1);
        }

       /// <summary>
       /// 清空数据
       /// </summary>
       /// <returns></returns>
        public bool ClearAllData()
        {
            string sql = " Delete from tTariffs  ";


            int Ret = m_SQLite.ExecuteNonQuery(sql);
            // Ret is the number of rows deleted, any number of them; SaveData ignores this result.
            return (Ret >= 0);
        }

        /// <summary>
        /// 存储数据
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        public bool SaveData(DataTable tb)
        {
            //先清理数据
            ClearAllData();

            //保存列表
            CTariffs t = new CTariffs();
            // Each row's values go through Convert.ToByte, so a value above 255 or a non-numeric
            // value throws partway through, after the old rows are already deleted.
            foreach (DataRow Row in tb.Rows)
            {
                // One CTariffs object is reused for every row; Add formats its values into SQL at
                // once, so nothing carries over between rows.
                t.RateNO = Convert.ToByte(Row["RateNO"]);
                t.StartTime_Hour = Convert.ToByte(Row["StartTime_Hour"]);
                t.StartTime_Min = Convert.ToByte(Row["StartTime_Min"]);
                t.EndTime_Hour = Convert.ToByte(Row["EndTime_Hour"]);
                t.EndTime_Min = Convert.ToByte(Row["EndTime_Min"]);

                Add(t);
            }

            // Returns true whatever the individual Add calls returned.
            return true;
        }


        /// <summary>
        /// 获取费率名称
        /// </summary>
        /// <param name="RateNO">费率序号，取0-7，对应T1-T8</param>
        /// <returns></returns>
        public string getRateName(int RateNO)
        {
            // Rates 0 to 7 are named T1 to T8; others show an empty name in the description.
            switch (RateNO)
            {
                case 0: return "T1";
                case 1: return "T2";
                case 2: return "T3";
                case 3: return "T4";
                case 4: return "T5";
                case 5: return "T6";
                case 6: return "T7";
                case 7: return "T8";
            }

            return ""; 
        }


        /// <summary>
        /// 获取卡数据
        /// </summary>
        /// <param name="Tb"></param>
        /// <returns></returns>
        public byte[] getCardBuf(DataTable Tb)
        {
            //C6 02 00 08 14 02 01 08 2F 02 05 08 32 02 09 08 2F 02 13 08 E7 64 00 00 00 00 00 00 3D BE 
            try
            {
                // The image spans two 16-byte blocks: block one starts with the TarParam code and
                // block two with 0xC7, and each holds up to four 3-byte entries.
                byte[] CardBuf = new byte[32];
                byte Index = 0;


                CardBuf[0] = Convert.ToByte(ECardFunCode.TarParam); 

                CardBuf[16] = 0xC7; //第一卡内带第二和第三条
                
                byte BaseIdx = 0;
                foreach (DataRow Row in Tb.Rows)
                {
                    // After four entries in block one, writing moves to block two at offset 16 and
                    // the slot count starts again.
                    if (Index > 3)
                    { 
                        BaseIdx = 16;
                        Index = 0;
                    }

                    // Each entry is the rate number plus one, then the start minute, then the
                    // start hour, each passed through CToolunit.PackBCD; end times are not
                    // written. Entry k of a block uses offsets 3k+1 to 3k+3, so entries 0-3 use
                    // 1-12 in block one and 17-28 in block two.
                    CardBuf[BaseIdx + Index * 3 + 1] = CToolunit.PackBCD(Convert.ToByte(Convert.ToByte(Row["RateNO"]) + 1));
                    CardBuf[BaseIdx + Index * 3 + 2] = CToolunit.PackBCD(Convert.ToByte(Row["StartTime_Min"]));
                    CardBuf[BaseIdx + Index * 3 + 3] = CToolunit.PackBCD(Convert.ToByte(Row["StartTime_Hour"]));

                    ++Index;

                }

                // The Crc16 step runs on the 32-byte array with length 14. Block two is then
                // copied out, given its own Crc16 step over its first 14 bytes, and copied back to
                // offset 16.
                CardBuf = Crc16.getCrc16_Buf(CardBuf, 14); 

                byte[] buf = new byte[16];
                Array.Copy(CardBuf, 16, buf, 0, 16);
                buf = Crc16.getCrc16_Buf(buf, 14); 
                buf.CopyTo(CardBuf, 16); 

                // Any exception while reading rows, such as a missing column or a null value,
                // makes the method return null instead.
                return CardBuf;
            }
            catch { return null; }
        }

        /// <summary>
        /// 获取卡数据
        /// </summary>
        /// <returns></returns>
        public byte[] getCardBuf()
        {
            
            // Uses the stored list, so the card follows the start-time order of getList.
            return getCardBuf(getList());
        }

        /// <summary>
        /// 增加一行数据
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="tb"></param>
        public void Add2TB(CTariffs Data, DataTable tb)
        {
            // tb must already have these five columns; AutoID is not set.
            DataRow _Row = tb.NewRow();
            _Row["RateNO"] = Data.RateNO;
            _Row["StartTime_Hour"] = Data.StartTime_Hour;
            _Row["StartTime_Min"] = Data.StartTime_Min;
            _Row["EndTime_Hour"] = Data.EndTime_Hour;
            _Row["EndTime_Min"] = Data.EndTime_Min;
            tb.Rows.Add(_Row);
        }

         /// <summary>
        /// 获取费率时段描述
        /// </summary>
        /// <param name="Tb"></param>
        /// <returns></returns>
        public string getDescript(DataTable Tb)
        {
            try
            {

                string msg1 = "";
                

                //费率时段的描述
                if (Tb == null)
                {
                    // A null table gives an empty description, and so does a table with no rows.
                    return "";
                }
                string str = "";
                foreach (DataRow Row in Tb.Rows)
                {

                    // Each row becomes the rate name and two-digit times: RateNO 0 from 8:00 to
                    // 12:30 gives "T1(08:00-12:30); ".
                    msg1 = string.Format("{0}({1:00}:{2:00}-{3:00}:{4:00}); ",
                        getRateName(Convert.ToInt32(Row["RateNO"])), 
                        Convert.ToInt32(Row["StartTime_Hour"]), Convert.ToInt32(Row["StartTime_Min"]),
                        Convert.ToInt32(Row["EndTime_Hour"]), Convert.ToInt32(Row["EndTime_Min"]));

 
                    // Parts are appended in row order, each ending with its own "; ".
                    str += msg1;
                }
                return str;
            }
            catch { return "";}
        }

       

        /// <summary>
        /// 获取费率时段描述
        /// </summary>
        /// <returns></returns>
        public string getDescript()
        {
            return getDescript(getList());
        }

        
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="Param"></param>
        /// <returns></returns>
        public bool getParam(ref CParam_Tarffs Param)
        {
            try
            {
                // The list is read once, so the description and the card image come from the same
                // rows; a null card image from getCardBuf still returns true.
                DataTable tb = getList();
                Param.Descript = getDescript(tb);
                Param.CardBuf = getCardBuf(tb);
                return true;
            }
            catch { return false; }
        }
        #endregion


    }


}
