/*
 * Reads and writes system parameters kept as text rows in tSysParam, one row per Idx constant,
 * through the shared CSqlite instance. Add, Upd and getValue are the base. Most typed getters read
 * the text, fill a default when it is empty, parse it and, for card parameters, build a 16-byte
 * card image into the object passed in. Matching Upd methods convert the values back to text. The
 * card images put the function code in byte 0 and the values most significant byte first, and end
 * with the Crc16 step over 14 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using SqliteAccess;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 系统参数管理
    /// </summary>
    class CSysParamDB
    {
        private static CSysParamDB m_Obj = null;

        /// <summary>
        /// 获取本实体类的唯一实例
        /// </summary>
        /// <returns></returns>
        public static CSysParamDB getClass()
        {
            // Creates the single instance on the first call; later calls return it.
            if (m_Obj == null)
            {
                m_Obj = new CSysParamDB();

            }
            return m_Obj; 
        }

        #region ====================== 私有方法和属性 ============================
        /// <summary>
        /// Every query in this class goes through this CSqlite instance.
        /// </summary>
        private CSqlite m_SQLite =CSqlite.getClass();


        /// <summary>
        /// 显示公司营业厅信息
        /// </summary>
        private const byte C_Idx_Company = 1;

        /// <summary>
        /// 一度电超过此电费，则应充值
        /// </summary>
        private const byte C_Idx_OneDec_m = 2; 

        /// <summary>
        /// 开户时应充值警告下限值
        /// </summary>
        private const byte C_Idx_Alarm_m1 = 3;

        /// <summary>
        /// 开户时应充值警告上限值
        /// </summary>
        private const byte C_Idx_Alarm_m2 = 4; 

        /// <summary>
        /// 尖峰电价，单位元;0.75代表75分)
        /// </summary>
        private const byte C_Idx_TarPrice_T1 = 5;

        /// <summary>
        /// 平谷电价，用法同尖峰电价。
        /// </summary>
        private const byte C_Idx_TarPrice_T2 = 6;

        /// <summary>
        /// 显示表计中的货币单位（只能是字母，比如=RMB)
        /// </summary>
        private const byte C_Idx_MoneyUnit = 7;




        /// <summary>
        /// 卡密码：ASC码（底层是以内部格式存放）
        /// </summary>
        private const byte C_Idx_CardPwd = 9;

        /// <summary>
        /// 调价，冻结时间，单位：分钟；0为不冻，最大254分钟。
        /// </summary>
        private const byte C_Idx_TimePrice1 = 10;

        /// <summary>
        /// 调价，冻结时间，单位：分钟；0为不冻，最大254分钟。
        /// </summary>
        private const byte C_Idx_TimePrice2 = 11;

        //表计清零密码
        /// <summary>
        /// 这个4字节内容就是用户要求清零密码，而且必须和下一行内容一致，才有效。用法：只有此和下面两个都是同一内容。
        /// </summary>
        private const byte C_Idx_MeterPwd = 12;

        /// <summary>
        /// 表计模式 1=节电；2=正常
        /// </summary>
        private const byte C_Idx_MeterMode = 13;

        /// <summary>
        /// 多少分钟之内剩余不足一度，将减一度费用，单位：分钟
        /// </summary>
        private const byte C_Idx_OneDecTime = 14;

        /// <summary>
        /// 应急金额
        /// </summary>
        private const byte C_Idx_SOS = 15;

        /// <summary>
        /// 上次登录用户
        /// </summary>
        private const byte C_Idx_LastLoginUser = 16;


        /// <summary>
        /// 营业厅公司简写
        /// </summary>
        private const byte C_Idx_Company_Short = 17;

        /// <summary>
        /// 单次最大充值
        /// </summary>
        private const byte C_Idx_OneMax = 18;

        /// <summary>
        /// 累计购电超过此值，发卡直接是失败。
        /// </summary>
        private const byte C_Idx_SumMax = 19;


        //---------------备份参数-------------------------------
  
        /// <summary>
        /// 备份周期  0=不备份；1=每日；2=每周；3=每月
        /// </summary>
        private const byte C_Idx_Bak_Cycle = 20;

        /// <summary>
        /// 在第几天备份   [0=星期天；1=星期一.....6=星期六 ][每月：1--31; 不管当月是多少号！]
        ///         备份方式=星期[-1] or 天
        /// </summary>
        private const byte C_Idx_Bak_WeekDay = 21;

        /// <summary>
        /// 开始时
        /// </summary>
        private const byte C_Idx_Bak_StartHour = 22;

        /// <summary>
        /// 开始分
        /// </summary>
        private const byte C_Idx_Bak_StartMin = 23;


        /// <summary>
        /// 备份的目标目录
        /// </summary>
        private const byte C_Idx_Bak_Dir = 24;

        /// <summary>
        /// 最后一次备份时间
        /// </summary>
        private const byte C_Idx_Bak_lastTime = 25;

        #endregion

        #region ========== 增加  修改 ================
        /// <summary>
        /// 增加记录
        /// </summary>
        /// <param name="Idx"></param>
        /// <param name="Value"></param>
        public  bool Add(int Idx, string Value)
        {
            string sql = " Insert into tSysParam(Idx, Value) Values({0}, '{1}') ";
            // Single quotes are doubled so the value stays inside the SQL literal: O'Neil is
            // written as O''Neil. A null Value formats as an empty string, so '' is stored.
            sql = string.Format(sql, Idx, Value == null ? null : Value.Replace("'", "''"));

            int Ret = m_SQLite.ExecuteNonQuery(sql);
            // True only when exactly one row was inserted.
            return (Ret == 1);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="Idx"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public bool Upd(int Idx, string Value)
        {
            string sql = " Update tSysParam set Value = '{0}' where Idx = {1} ";
            sql = string.Format(sql, Value == null ? null : Value.Replace("'", "''"), Idx);

            int Ret = m_SQLite.ExecuteNonQuery(sql);

            //如果没有该记录，则增加
            if (Ret < 1)
            {
                // Zero updated rows means there is no row for this Idx yet, so the value is
                // inserted instead and the result is Add's.
                return Add(Idx, Value);
            }
            // With existing rows this is true only when exactly one row changed; several rows with
            // the same Idx give false even though all were updated.
            return (Ret == 1);
        }

        /// <summary>
        /// 获取数值
        /// </summary>
        /// <param name="Idx"></param>
        /// <returns></returns>
        public string getValue(int Idx)
        {
            string sql = " Select * from tSysParam where Idx = {0} ";
            sql = string.Format(sql, Idx);

            System.Data.DataTable tb = m_SQLite.ExecuteQueryTable(sql);

            // A missing row gives an empty string, which callers treat as not set and replace with
            // their own default.
            if (tb.Rows.Count < 1) return "";

            // Convert.ToString turns a database null into an empty string, so a NULL Value looks
            // the same as a missing row.
            string Value = Convert.ToString(tb.Rows[0]["Value"]);



            return Value;
        }

        /// <summary>
        /// 获取上次登录用户
        /// </summary>
        /// <returns></returns>
        public string getLastLoginUser()
        {
            // The last login user lives in the same table under its own Idx; an unset value reads
            // as an empty string.
            return getValue(C_Idx_LastLoginUser);
        }

        /// <summary>
        /// 更新上次登录用户
        /// </summary>
        /// <param name="loginUser"></param>
        /// <returns></returns>
        public bool UpdLastLoginUser(string loginUser)
        {
            // Upd inserts the row if it does not exist yet, so this also works on a fresh table.
            return Upd(C_Idx_LastLoginUser, loginUser);
        }

        /// <summary>
        /// 获取公司信息
        /// </summary>
        /// <returns></returns>
        public string getCompanyInfo()
        {
            return getValue(C_Idx_Company);
        }

        /// <summary>
        /// 更新公司信息
        /// </summary>
        /// <param name="CompanyInfo"></param>
        /// <returns></returns>
        public bool UpdCompanyInfo(string CompanyInfo)
        {
            return Upd(C_Idx_Company, CompanyInfo);
        }


        #region 货币单位
        /// <summary>
        /// 获取货币单位
        /// </summary>
        /// <returns></returns>
        public string getMoneyUnit()
        {
            return getValue(C_Idx_MoneyUnit);
        }

        /// <summary>
        /// 更新货币单位
        /// </summary>
        /// <param name="MoneyUnit"></param>
        /// <returns></returns>
        public bool UpdMoneyUnit(string MoneyUnit)
        {
            return Upd(C_Idx_MoneyUnit, MoneyUnit);
        }

        #endregion


        #region 营业厅公司简写
        /// <summary>
        /// 获取营业厅公司简写
        /// </summary>
        public string getCompanyShort()
        {
            return getValue(C_Idx_Company_Short);
        }

        /// <summary>
        /// 更新营业厅公司简写
        /// </summary>
        public bool UpdCompanyShort(string Data)
        {
            return Upd(C_Idx_Company_Short, Data);
        }
        #endregion

        #region 单次最大充值
        /// <summary>
        /// 获取单次最大充值
        /// </summary>
        public double getOneMaxReChage()
        {
    string Data = getValue(C_Idx_OneMax);
            if (Data.Equals(""))
            {
                Data = "100";
            }
            return Convert.ToDouble(Data);
        }

        /// <summary>
        /// 更新单次最大充值
        /// </summary>
        public bool UpdOneMaxReChage(double Data)
        {
            return Upd(C_Idx_OneMax, Data.ToString());
        }
        #endregion


        #region 累计购电超过此值，发卡直接是失败。卡内信息最大999999
        /// <summary>
        /// 获取累计购电最大
        /// </summary>
        public double getSumMaxReChage()
        {
            string Data = getValue(C_Idx_SumMax);
            if (Data.Equals(""))
            {
                // Same pattern as getOneMaxReChage, with 1000 as the fallback.
                Data = "1000";
            }
            return Convert.ToDouble(Data);
        }

        /// <summary>
        /// 更新累计购电最大
        /// </summary>
        public bool UpdSumMaxReChage(double Data)
        {
            return Upd(C_Idx_SumMax, Data.ToString());
        }
        #endregion

        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <returns></returns>
        public int getRandValue()
        {
            byte[] Buf = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rd = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rd.GetBytes(Buf);
            }
            uint Rand = BitConverter.ToUInt32(Buf, 0);

            // Four random bytes give a uint. Taking it modulo int.MaxValue - 1000 (2147482647) and
            // adding 1000 keeps the result between 1000 and 2147483646, so it is never negative
            // and fits an int.
            return (int)(1000 + Rand % (uint)(int.MaxValue - 1000));
        }

        #region 备份参数
        /// <summary>
        /// 获取备份参数
        /// </summary>
        public bool getBakParam(ref CParam_Bak Data)
        {
            string Value = "";

            //备份周期
            Value = getValue(C_Idx_Bak_Cycle);
            // Each backup field falls back to a default when blank: cycle 0, day -1, start 00:00,
            // the db folder under the startup path and a fixed default timestamp.
            if (Value.Trim().Equals(""))
            {
                Value = "0";
            }
            Data.BakCycle = Convert.ToInt32(Value);

            //备份日期、星期
            Value = getValue(C_Idx_Bak_WeekDay);
            if (Value.Trim().Equals(""))
            {
                Value = "-1";
            }
            Data.BakDay_Week = Convert.ToInt32(Value);

            //开始时间-时
            Value = getValue(C_Idx_Bak_StartHour);
            if (Value.Trim().Equals(""))
            {
                Value = "0";
            }
            // Convert.ToByte throws on text that is not a number from 0 to 255, so a bad stored
            // hour or minute ends in an exception rather than a false result.
            Data.StartHour = Convert.ToByte(Value);

            //开始时间-分
            Value = getValue(C_Idx_Bak_StartMin);
            if (Value.Trim().Equals(""))
            {
                Value = "0";
            }
            Data.StartMin = Convert.ToByte(Value);

            //备份目录
            Value = getValue(C_Idx_Bak_Dir);
            if (Value.Trim().Equals(""))
            {
                // The default folder is the db folder under the application's startup path, with a
                // trailing backslash.
                Value = System.Windows.Forms.Application.StartupPath + @"\db\";
            }
            Data.BakDir = Value;

            //最后一次备份时间
            Value = getValue(C_Idx_Bak_lastTime);
            if (Value.Trim().Equals(""))
            {
                Value = "2000-01-01 00:00:00";
            }
            // Convert.ToDateTime uses the current culture; it reads back the yyyy-MM-dd HH:mm:ss
            // form that UpdBakParam writes.
            Data.LastBakTime = Convert.ToDateTime(Value);
 
            // Returns true whenever it gets this far; parse errors throw instead of returning
            // false.
            return true;
        }

        /// <summary>
        /// 更新备份参数

        /// </summary>
        public bool UpdBakParam(CParam_Bak Data)
        {
            bool Ret = false;
            Ret = Upd(C_Idx_Bak_Cycle, Data.BakCycle.ToString());
            // Fields are written one by one and the first failure stops the rest; fields already
            // written stay changed.
            if (!Ret) return false;

            Ret = Upd(C_Idx_Bak_WeekDay, Data.BakDay_Week.ToString());
            if (!Ret) return false;

            Ret = Upd(C_Idx_Bak_StartHour, Data.StartHour.ToString());
            if (!Ret) return false;

            Ret = Upd(C_Idx_Bak_StartMin, Data.StartMin.ToString());
            if (!Ret) return false;

            Ret = Upd(C_Idx_Bak_Dir, Data.BakDir);
            if (!Ret) return false;

            // This format matches the default text in getBakParam and parses back through
            // Convert.ToDateTime.
            Ret = Upd(C_Idx_Bak_lastTime, Data.LastBakTime.ToString("yyyy-MM-dd HH:mm:ss"));
            return Ret;
        }
 
        #endregion

     


        #region 卡密码
        /// <summary>
        /// 获取卡密码
        /// </summary>
        public bool getCardPWDParam(ref CParam_CardPWD Data)
        {
            string Value = getValue(C_Idx_CardPwd);

            if (Value.Trim().Equals(""))
            {
                // With no stored password, a new random value is formatted as eight upper-case hex
                // digits (1000 becomes 000003E8) and saved, so later reads return the same
                // password.
                Value = string.Format("{0:X8}", getRandValue());
                Data.CardPWD = Value;
                UpdCardPWDParam(Data);

            }

            Data.CardPWD = Value;
            // The description masks the password so it does not show in the card list.
            Data.Descript = "******";
 
 
            Data.CardBuf = new byte[16];
            Array.Clear(Data.CardBuf, 0, 16);
           // 卡密码 0xC4
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.CardPWD);

            //卡密码：【2~5】
            byte[] V1 = CToolunit.HexStrToBuff(Value);

            // CToolunit.HexStrToBuff must give exactly four bytes; otherwise false is returned
            // after CardPWD and Descript are already set, and CardBuf holds only the function
            // code.
            if (V1 == null || V1.Length != 4) return false;

            // The four password bytes fill card bytes 1 to 4.
            V1.CopyTo(Data.CardBuf, 1);
            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);

            return true;
        }

        /// <summary>
        /// 更新卡密码
        /// </summary>
        public bool UpdCardPWDParam(CParam_CardPWD Data)
        {
            //验证密码长度
            if (Data.CardPWD.Trim().Length != 8) return false; 

            // Only values that are 8 characters long after trimming are stored, and the untrimmed
            // string is what gets written.
            return Upd(C_Idx_CardPwd, Data.CardPWD);
        }
        #endregion

        #region 调价，冻结时间，单位：分钟；0为不冻，最大254分钟。
        /// <summary>
        /// 获取
        /// </summary>
        public bool getTimePrice(ref CParam_TimePrice Data)
        {
            string Value1 = getValue(C_Idx_TimePrice1);
            // An unset value becomes 0.01, and the same default applies to both values.
            if (Value1.Trim().Equals("")) Value1 = "0.01";
            // double.Parse uses the current culture, matching the ToString used by UpdTimePrice.
            Data.Value1 = double.Parse(Value1);

            string Value2 = getValue(C_Idx_TimePrice2);
            if (Value2.Trim().Equals("")) Value2 = "0.01";
            Data.Value2 = double.Parse(Value2);

            // The description shows only Value1, with two decimals and the system currency unit.
            Data.Descript = string.Format("{0} = {1}{2};", CConfig.getStrText(3086), (Data.Value1).ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit);
 

            Data.CardBuf = new byte[16];
            Array.Clear(Data.CardBuf, 0, 16);

            //调价与周期   CB
            Data.CardBuf[0] =Convert.ToByte(ECardFunCode.TimePrice);

            //【1~4】：值1 (数据倍率：100)
            uint Value = Convert.ToUInt32(Data.Value1 * 100);

            // Value1 is scaled by 100 and rounded by Convert.ToUInt32: 1.5 becomes 150 = 0x96,
            // written to bytes 1-4 as 00 00 00 96. The BitConverter bytes are taken in reverse,
            // which puts the high byte first on a little-endian machine. A negative value throws
            // OverflowException.
            byte[] V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];
            

            //【5~8】：值2 (数据倍率：100)
            Value = Convert.ToUInt32(Data.Value2 * 100);
            // Value2 goes to bytes 5-8 in the same order.
            V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[5] = V1[3];
            Data.CardBuf[6] = V1[2];
            Data.CardBuf[7] = V1[1];
            Data.CardBuf[8] = V1[0];

 

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool UpdTimePrice(CParam_TimePrice Data)
        {
            bool Ret = Upd(C_Idx_TimePrice1, Data.Value1.ToString());
            if (!Ret) return false;
            // Value2 is written only if Value1 was saved.
            return Upd(C_Idx_TimePrice2, Data.Value2.ToString());
        }
        #endregion

        #region 清零密码
        /// <summary>
        /// 获取
        /// </summary>
        public bool getMeterPwd(ref CParam_MeterPWD Data)
        {
            string Value = getValue(C_Idx_MeterPwd);
            if (Value.Trim().Equals(""))
            {
                // An unset clear-meter password defaults to 1000.
                Value = "1000";
            }

            // Convert.ToUInt16 throws on text outside 0-65535. Values from 10000 up parse, but the
            // method then returns false before any card image is built.
            Data.Pwd = Convert.ToUInt16(Value);
            if (Data.Pwd > 9999)
            {
                return false;
            }

            Data.CardBuf = new byte[16];
            Array.Clear(Data.CardBuf, 0, 16);

           //清零密码：代码0xC9
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.MeterPWD);

            //清零密码：【1~2】
            Data.CardBuf[1] = Convert.ToByte((Data.Pwd >> 8) & 0xFF);
            // The password is written high byte first: 1000 = 0x03E8 gives byte 1 = 0x03 and byte
            // 2 = 0xE8.
            Data.CardBuf[2] = Convert.ToByte(Data.Pwd & 0xFF);

        

 

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);

            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool UpdMeterPwd(CParam_MeterPWD Data)
        {
            //验证密码长度
            if (Data.Pwd > 9999) return false;

            // Stored as plain decimal text, the same form getMeterPwd parses.
            return Upd(C_Idx_MeterPwd, Data.Pwd.ToString());
        }
        #endregion

        #region 表计模式
        /// <summary>
        /// 获取表计模式
        /// </summary>
        public string getStrByMeterMode(Byte MeterMode)
        {
            //节电模式
            if (MeterMode == 1)
            {
                // Only mode 1 maps to the first text; 2 and every other value map to the second.
                return CConfig.getStrText(3002);//"节电模式";
            }
            else//正常模式
            {
                return CConfig.getStrText(3003);//"正常模式";
            }
        }
        #endregion



        #region 多少分钟之内剩余不足一度，将减一度费用，单位：分钟
        /// <summary>
        /// 获取
        /// </summary>
        public bool getOneDecTimeParam(ref CParam_OneDecTime Data)
        {
            string Value = getValue(C_Idx_OneDecTime);
            if (Value.Trim().Equals(""))
            {
                // An unset interval defaults to 5 minutes.
                Value = "5.0"; 
            }

            Data.Value =double.Parse(Value);
            // The value is shown with no decimals, followed by the unit text from CConfig.
            Data.Descript = string.Format(CConfig.getStrText(3097) + " = {0}{1};",
                Data.Value.ToString("F0"), CConfig.getStrText(3099));
            

 

            // A new byte array starts zeroed, so no Array.Clear is needed here.
            Data.CardBuf = new byte[16];

            //一度电费时间间隔   CC
            Data.CardBuf[0] =Convert.ToByte(ECardFunCode.OneDecTime);
           

            byte[] V1 = null;

            //时间间隔：【1~4】
            uint Value1 = Convert.ToUInt32(Data.Value);
            // Unlike the money values, the interval is not scaled: 5 minutes gives bytes 1-4 = 00
            // 00 00 05, and fractions are rounded by Convert.ToUInt32.
            V1 = BitConverter.GetBytes(Value1);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool UpdOneDecTimeParam(CParam_OneDecTime Data)
        {
            string Value= Data.Value.ToString();
            return Upd(C_Idx_OneDecTime, Value);
        }
        #endregion

        #region 一度电价
        /// <summary>
        /// 获取
        /// </summary>
        public bool getOneDecParam(ref CParam_OneDec Data)
        {
            string Value = getValue(C_Idx_OneDec_m);
            if (Value.Trim().Equals(""))
            {
                // An unset amount defaults to 5.0.
                Value = "5.0"; 
            }

            Data.Value =  double.Parse(Value);
            Data.Descript=string.Format(CConfig.getStrText(3075) + " = {0}{1};",
                Data.Value.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit);


            Data.CardBuf = new byte[16];

            //一度电价  ：代码0xC2
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.OneDec); 
            

            byte[] V1 = null;

            //一度电费：【1】：电费金额=xx.xx
            uint Value1 = Convert.ToUInt32(Data.Value*100);
            // The amount is stored in hundredths, high byte first: 5.00 gives 500 = 0x01F4, so
            // bytes 1-4 are 00 00 01 F4.
            V1 = BitConverter.GetBytes(Value1);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool UpdOneDecParam(CParam_OneDec Data)
        {
            string Value = Data.Value.ToString();
            return Upd(C_Idx_OneDec_m, Value);
        }
        #endregion

        #region 应急金额
        /// <summary>
        /// 获取
        /// </summary>
        public bool getSOSParam(ref CParam_SOS Data)
        {
            string Value = getValue(C_Idx_SOS);
            if (Value.Trim().Equals(""))
            {
                // Same default and encoding as the one-unit price, with the SOS function code in
                // byte 0.
                Value = "5.0";
            }

            Data.Value = double.Parse(Value);
            Data.Descript = string.Format(CConfig.getStrText(3101) + " = {0}{1};",
                Data.Value.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit);


            Data.CardBuf = new byte[16];

            //应急金额   CD
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.SOS);
            

            byte[] V1 = null;

            //应急金额：【1】：金额=xx.xx
            uint Value1 = Convert.ToUInt32(Data.Value*100);
            V1 = BitConverter.GetBytes(Value1);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool UpdSOSParam(CParam_SOS Data)
        {
            string Value = Data.Value.ToString();
            return Upd(C_Idx_SOS, Value);
        }
        #endregion

        #region 报警参数
        /// <summary>
        /// 获取报警参数
        /// 报警金额 : 00～99.99 (数据倍率：100/3 )
        /// </summary>
        /// <returns></returns>
        public bool getAlarmParam(ref CParam_Alarm Data)
        {
            string Value1 = getValue(C_Idx_Alarm_m1);
            string Value2 = getValue(C_Idx_Alarm_m2);

            if (Value1.Trim().Equals("") ||
                Value2.Trim().Equals(""))
            {
                // If either amount is unset there is no default: false is returned and Data is
                // left as it was.
                return false; 
            }

            Data.m1 = double.Parse(Value1);
            Data.m2 = double.Parse(Value2);

            // The description repeats the same label text for both amounts, with the suffixes 1
            // and 2.
            Data.Descript=string.Format(CConfig.getStrText(3071)+"1 = {0}{1};  "+
                CConfig.getStrText(3071) + "2 = {2}{3};", 
                Data.m1.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit,
                Data.m2.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit);
            

            Data.CardBuf = new byte[16];

            //报警金额 代码0xC3
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.Alarm); 

            


            byte[] V1 = null;
            // Each amount is scaled by 100 and written high byte first, m1 to bytes 1-4 and m2 to
            // bytes 5-8: 12.34 becomes 1234 = 0x04D2, giving 00 00 04 D2.
            uint Value = Convert.ToUInt32(Data.m1 * 100);
            V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];

            Value = Convert.ToUInt32(Data.m2 * 100);
            V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[5] = V1[3];
            Data.CardBuf[6] = V1[2];
            Data.CardBuf[7] = V1[1];
            Data.CardBuf[8] = V1[0];

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新报警参数
        /// 报警金额 : 00～99.99 (数据倍率：100/3 )
        /// </summary>
        public bool UpdAlarmParam(CParam_Alarm Data)
        {
            string Value1 = Data.m1.ToString();
            string Value2 = Data.m2.ToString();

            bool Ret =Upd(C_Idx_Alarm_m1, Value1);
            if (!Ret) return false;

            // m2 is saved only when m1 was; a failure on m2 leaves the new m1 stored.
            return Upd(C_Idx_Alarm_m2, Value2);
        }
        #endregion

        #region 尖峰平谷电价
        /// <summary>
        /// 获取尖峰平谷电价
        /// </summary>
        /// <returns></returns>
        public bool getTarPriceParam(ref CParam_TarPrice Data)
        {
            string Value1 = getValue(C_Idx_TarPrice_T1);
            string Value2 = getValue(C_Idx_TarPrice_T2);

            if (Value1.Trim().Equals("") ||
                Value2.Trim().Equals(""))
            {
                // As with the alarm amounts, both prices must be set, or the method returns false
                // without touching Data.
                return false;
            }

            Data.T1 = double.Parse(Value1);
            Data.T2 = double.Parse(Value2);

            Data.Descript = string.Format(CConfig.getStrText(3072) + " = {0}{1};  " +
                CConfig.getStrText(3073) + " = {2}{3};", 
                Data.T1.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit,
                Data.T2.ToString("F2"), CConfig.getClass().getSysInfo().MoneyUnit);
           


            Data.CardBuf = new byte[16];

            //尖峰平谷代码 0xC5
            Data.CardBuf[0] = Convert.ToByte(ECardFunCode.TarPrice); 
         
           
            

            byte[] V1 = null;
            // T1 fills bytes 1-4 and T2 fills bytes 5-8, each in hundredths and high byte first:
            // 0.75 becomes 75, giving 00 00 00 4B.
            uint Value = Convert.ToUInt32(Data.T1 * 100);
            V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[1] = V1[3];
            Data.CardBuf[2] = V1[2];
            Data.CardBuf[3] = V1[1];
            Data.CardBuf[4] = V1[0];

            Value = Convert.ToUInt32(Data.T2 * 100);
            V1 = BitConverter.GetBytes(Value);
            Data.CardBuf[5] = V1[3];
            Data.CardBuf[6] = V1[2];
            Data.CardBuf[7] = V1[1];
            Data.CardBuf[8] = V1[0];

            Data.CardBuf = Crc16.getCrc16_Buf(Data.CardBuf, 14);
            return true;
        }

        /// <summary>
        /// 更新尖峰平谷电价
        /// </summary>
        public bool UpdTarPriceParam(CParam_TarPrice Data)
        {
            string Value1 = Data.T1.ToString();
            string Value2 = Data.T2.ToString();

            bool Ret = Upd(C_Idx_TarPrice_T1, Value1);
            if (!Ret) return false;

            // T2 is written only after T1 succeeds.
            return Upd(C_Idx_TarPrice_T2, Value2);
        }
        #endregion


        /// <summary>
        /// 密钥A
        /// </summary>
        public byte[] getKeyAPass()
        {
            //卡认证密码：ASC码（底层是以内部格式存放）
            string Value1 = getValue(C_Idx_CardPwd);

            //卡认证密码：ASC码（底层是以内部格式存放）
            byte[] V1 = CToolunit.HexStrToBuff(Value1);
            // Builds a 6-byte key from the stored card password with no default or generation
            // step. The bytes from CToolunit.HexStrToBuff fill the front; when the conversion
            // gives null, the first four bytes are 0xFF.
            byte[] V2 = new byte[6]; 

            if (V1 == null)
            {
                V2[0] = 0xFF;
                V2[1] = 0xFF;
                V2[2] = 0xFF;
                V2[3] = 0xFF;
            }
            else
            {
                V1.CopyTo(V2, 0);
            }
            // Only the first 4 bytes are handed to the Crc16 step, and the array it returns
            // becomes the key.
            V2 = Crc16.getCrc16_Buf(V2, 4);

            //反转数组
            byte Tmp = V2[5];
            // Only the last two bytes change places; bytes 0-3 keep their order.
            V2[5] = V2[4];
            V2[4] = Tmp;

            return V2;
        }


        #endregion


    }
}
