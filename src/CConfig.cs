/*
 * Holds the program-wide settings: sector numbers and formats as constants, plus the card key
 * MF_KeyA and a CSysInfo object, both loaded from CSysParamDB when getClass first creates the
 * instance. CCardOP authenticates its card accesses with MF_KeyA, so the key stays null until
 * ReadSysInfo has run. getStrText looks up localized text by number in one of two resource sets
 * chosen by C_SYS_CONFIG_LANGUAGE, and the month and weekday helpers build on it.
 */
using System;
using System.Reflection;
using System.Resources;
namespace ZENTEDOR
{
    /// <summary>
    /// Plain holder filled by ReadSysInfo; currLogin is not set anywhere in this class.
    /// </summary>
    public class CSysInfo //运行时 系统参数对象
    {
        public DB.TLogin currLogin;
        public string MoneyUnit;
        public string CompanyInfo;
        public string CompanyShort;
        public double MaxOneReChage;
        public double MaxSumReChage;
        public DB.CParam_Bak BakParam;
    }

    class CConfig
    {
        //公共变量
        public static LanguageType C_SYS_CONFIG_LANGUAGE = LanguageType.EngLish;
        /// <summary>
        /// Shared card key, set from the database by ReadSysInfo and passed by CCardOP to its reads
        /// and writes.
        /// </summary>
        public static byte[] MF_KeyA = null;

        private CSysInfo m_SysInfo = new CSysInfo();
        private ZENTEDOR.DB.CFunCardDB m_FunCardDB = ZENTEDOR.DB.CFunCardDB.getClass();

        public const string C_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// The 00:00:00 part is copied literally, so any time formats as midnight of its date.
        /// </summary>
        public const string C_DATE_FORMAT = "yyyy-MM-dd 00:00:00";
        public const string C_DATETIME_MIL_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        /// <summary>
        /// Sectors 9, 11 and 12 each hold three kinds of data, which CCardOP separates by block
        /// number.
        /// </summary>
        public const byte C_MF_Sec_User = 6; //用户区密码 和 初始化区
        public const byte C_MF_Sec_UserBak = 15; //用户区备份密码和 初始化备份区
        public const byte C_MF_SEC_OneDec = 9; //一次购电量扇区
        public const byte C_MF_SEC_Alarm = 9; //报警设置扇区
        public const byte C_MF_SEC_KeyA = 9; //KeyA密码扇区 密码BcakSec3 k
        public const byte C_MF_SEC_Tar = 10; //费率价格 费率时段
        public const byte C_MF_SEC_TimePrice = 11; //时控价格
        public const byte C_MF_SEC_OneDecTime = 11; //一次购电时间
        public const byte C_MF_SEC_SOS = 11; //换表费用
        public const byte C_MF_SEC_Clear = 12; //数据清除
        public const byte C_MF_SEC_MeterPWD = 12; //消除密码
        public const byte C_MF_SEC_MeterMode = 12; //消除工作模式
        public const byte C_MF_SEC_SetIdent = 13; //初始化参数

        public const byte C_MF_SEC_Return = 14; //退电数据

        private static CConfig m_Obj = null;
        public static CConfig getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CConfig();
                // Init runs once, right after construction, so the settings load on first use.
                m_Obj.Init();
            }
            return m_Obj;
        }

        //获取系统参数对象
        public CSysInfo getSysInfo()
        {
            return m_SysInfo;
        }
        //读取数据库参数
        public void ReadSysInfo()
        {
            m_SysInfo.MoneyUnit = ZENTEDOR.DB.CSysParamDB.getClass().getMoneyUnit();
            m_SysInfo.CompanyInfo = ZENTEDOR.DB.CSysParamDB.getClass().getCompanyInfo();
            MF_KeyA = ZENTEDOR.DB.CSysParamDB.getClass().getKeyAPass();
            m_SysInfo.CompanyShort = ZENTEDOR.DB.CSysParamDB.getClass().getCompanyShort();
            m_SysInfo.MaxOneReChage = ZENTEDOR.DB.CSysParamDB.getClass().getOneMaxReChage();
            m_SysInfo.MaxSumReChage = ZENTEDOR.DB.CSysParamDB.getClass().getSumMaxReChage();
            m_SysInfo.BakParam = new ZENTEDOR.DB.CParam_Bak();
            ZENTEDOR.DB.CSysParamDB.getClass().getBakParam(ref  m_SysInfo.BakParam);
        }
        //数据保存到数据库
        public void SaveSysInfo()
        {
            // Only these five fields are saved; the card key and the backup parameters are not
            // written back.
            ZENTEDOR.DB.CSysParamDB.getClass().UpdCompanyInfo(m_SysInfo.CompanyInfo);
            ZENTEDOR.DB.CSysParamDB.getClass().UpdMoneyUnit(m_SysInfo.MoneyUnit);
            ZENTEDOR.DB.CSysParamDB.getClass().UpdCompanyShort(m_SysInfo.CompanyShort);
            ZENTEDOR.DB.CSysParamDB.getClass().UpdOneMaxReChage(m_SysInfo.MaxOneReChage);
            ZENTEDOR.DB.CSysParamDB.getClass().UpdSumMaxReChage(m_SysInfo.MaxSumReChage);
        }
        //初始化
        public void Init()
        {
            try
            {
                // A failure is only shown to the user. Fields read before the exception keep their
                // values, the rest stay unset, and getClass still returns the instance.
                ReadSysInfo();
            }
            catch (Exception Err)
            {
                // 程序启动不读取参数失败 不添加日志
                CToolunit.showMessHintError(Err.Message);
            }
        }

        public static String getStrText(int idx)
        {
            try
            {
                ResourceManager resManager;
                // A new ResourceManager is made on each call, so a change of C_SYS_CONFIG_LANGUAGE
                // takes effect on the next lookup.
                if (C_SYS_CONFIG_LANGUAGE == LanguageType.EngLish)
                {
                    resManager = new ResourceManager("ZENTEDOR.Properties.Resource_EngLish", Assembly.GetExecutingAssembly());
                }
                else
                {
                    resManager = new ResourceManager("ZENTEDOR.Properties.Resource_zh-CN", Assembly.GetExecutingAssembly());
                }
                // Keys are C plus the number, so 3046 looks up C3046. Any exception yields an
                // empty string, and ResourceManager.GetString returns null for a missing key.
                string fidx = string.Format("C{0}", idx);
                return resManager.GetString(fidx);
            }
            catch
            {
                return "";
            }
        }
       
        public static string[] getMonths()
        {
            string[] strM = new string[12];
            // Months use keys C1008 to C1019 in order.
            int startindex = 1008;
            for (int i = 0; i < 12; i++)
            {
                strM[i] = getStrText((startindex + i));
            }
            return strM;
        }

        public static string[] getWeeks()
        {
            string[] strW = new string[7];
            // Weekdays use keys C1136 to C1142 in order.
            int startindex = 1136;
            for (int i = 0; i < 7; i++)
            {
                strW[i] = getStrText((startindex + i));
            }
            return strW;
        }

        public static string[] getDays()
        {
            string[] strD = new string[28];
            // Day numbers run from 1 to 28.
            for (int i = 1; i <= 28; i++)
            {
                strD[i - 1] = i.ToString();
            }
            return strD;
        }
        public static string[] getLastYears(int num)
        {
            int i = System.DateTime.Now.Year;
            if (i == 2018)
            {
                num = 1;
            }
            string[] str = new string[num];
            // Fills from the end backwards, so the current year comes last: num 3 gives the
            // current year minus two, then minus one, then the current year.
            for (int j = num - 1; j >= 0; j--)
            { str[j] = (i--).ToString(); }
            return str;
        }
    }
}
