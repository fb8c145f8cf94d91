/*
 * Keeps one in-memory copy of the meter parameter sets read from CSysParamDB and CTariffsDB,
 * together with a DataTable that lists one row per function card type: code, meter mode, name and
 * parameter description. The first getClass call runs InitData, which creates the columns, reads
 * the parameters and fills the rows. Refesh clears the rows and repeats the read and fill. The
 * getParam_ getters return the live objects, so changes made through them are what SaveAllParam
 * writes back.
 */
using System;
using System.Data;

namespace ZENTEDOR.DB
{
    class CFunCardDB
    {
        /// <summary>
        /// The columns are created once and kept, because ClearDatas removes only rows. getTable
        /// hands out this same object.
        /// </summary>
        DataTable m_Tb = new DataTable();
        private CSysParamDB m_SysParamDB = CSysParamDB.getClass();
        private CTariffsDB m_TariffsDB = CTariffsDB.getClass();

        private CParam_OneDec m_ParamOneDec = new CParam_OneDec();
        private CParam_Alarm m_ParamAlarm = new CParam_Alarm();
        private CParam_TarPrice m_ParamTarPrice = new CParam_TarPrice();
        private CParam_Tarffs m_ParamTarffs = new CParam_Tarffs();
        private CParam_OneDecTime m_ParamOneDecTime = new CParam_OneDecTime();
        private CParam_TimePrice m_ParamTimePrice = new CParam_TimePrice();
        private CParam_MeterMode m_ParamMeterMode = new CParam_MeterMode();
        private CParam_CardPWD m_ParamCardPWD = new CParam_CardPWD();
        private CParam_MeterPWD m_ParamMeterPWD = new CParam_MeterPWD();
        private CParam_SetIdent m_ParamSetIdent = new CParam_SetIdent();
        private CParam_SOS m_ParamSOS = new CParam_SOS();

        private static CFunCardDB m_Obj = null;
        public static CFunCardDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CFunCardDB();
                // InitData runs only when the instance is first created, so the table's columns
                // exist before any later Refesh.
                m_Obj.InitData();
            }

            return m_Obj;
        }

        public CParam_SetIdent getParam_SetIdent()
        {
            return m_ParamSetIdent;
        }
        public CParam_OneDec getParam_OneDec()
        {
            return m_ParamOneDec;
        }

        public CParam_OneDecTime getParam_OneDecTime()
        {
            return m_ParamOneDecTime;
        }
        public CParam_Alarm getParam_Alarm()
        {
            return m_ParamAlarm;
        }
        public CParam_Tarffs getParam_Tarffs()
        {
            return m_ParamTarffs;
        }
        public CParam_TarPrice getParam_TarPrice()
        {
            return m_ParamTarPrice;
        }

        public CParam_TimePrice getParam_TimePrice()
        {
            return m_ParamTimePrice;
        }
        public CParam_CardPWD getParam_CardPWD()
        {
            return m_ParamCardPWD;
        }
        public CParam_MeterPWD getParam_MeterPWD()
        {
            return m_ParamMeterPWD;
        }
        public CParam_MeterMode getParam_MeterMode()
        {
            return m_ParamMeterMode;
        }
        public CParam_SOS getParam_SOS()
        {
            return m_ParamSOS;
        }

        /// <summary>
        /// Each object is filled in place through ref. m_ParamMeterMode and m_ParamSetIdent are
        /// neither read nor saved here, so they keep whatever callers put in them.
        /// </summary>
        public void ReadAllParam()
        {
            m_SysParamDB.getOneDecParam(ref m_ParamOneDec);
            m_SysParamDB.getAlarmParam(ref m_ParamAlarm);
            m_SysParamDB.getTarPriceParam(ref m_ParamTarPrice);
            m_SysParamDB.getTimePrice(ref m_ParamTimePrice);
            m_SysParamDB.getCardPWDParam(ref m_ParamCardPWD);
            m_SysParamDB.getMeterPwd(ref m_ParamMeterPWD);
            m_SysParamDB.getOneDecTimeParam(ref m_ParamOneDecTime);
            m_SysParamDB.getSOSParam( ref m_ParamSOS);
            m_TariffsDB.getParam(ref m_ParamTarffs);          
        }

        /// <summary>
        /// Writes seven of the parameter sets back. The card password and tariff sets are read by
        /// ReadAllParam but are not written back by this method.
        /// </summary>
        public void SaveAllParam()
        {
            m_SysParamDB.UpdOneDecParam(m_ParamOneDec);
            m_SysParamDB.UpdAlarmParam(m_ParamAlarm);
            m_SysParamDB.UpdTarPriceParam(m_ParamTarPrice);
            m_SysParamDB.UpdMeterPwd(m_ParamMeterPWD);
            m_SysParamDB.UpdSOSParam(m_ParamSOS);
            m_SysParamDB.UpdOneDecTimeParam(m_ParamOneDecTime);
            m_SysParamDB.UpdTimePrice(m_ParamTimePrice);
        }
        void CreateColumns()
        {
            DataColumn Col;
            // FunCode and MeterMode are Int32 columns, so the Byte values from AddRowData are
            // widened when the row is stored.
            Col = new DataColumn("FunCode", Type.GetType("System.Int32"));
            m_Tb.Columns.Add(Col);

            Col = new DataColumn("MeterMode", Type.GetType("System.Int32"));
            m_Tb.Columns.Add(Col);

            Col = new DataColumn("CardName", Type.GetType("System.String"));
            m_Tb.Columns.Add(Col);

            Col = new DataColumn("ParamDescript", Type.GetType("System.String"));
            m_Tb.Columns.Add(Col);
        }

        void AddRowData(Byte FunCode, string CardName, string ParamDescript, Byte MeterMode)
        {
            DataRow Row = m_Tb.NewRow();
            Row["FunCode"] = FunCode;
            Row["CardName"] = CardName;
            Row["ParamDescript"] = ParamDescript;
            Row["MeterMode"] = MeterMode;

            m_Tb.Rows.Add(Row);
        }
        void ClearDatas()
        {
            // DataTable.Clear drops every row but keeps the columns.
            m_Tb.Clear();
        }

        public bool Refesh()
        {
            // Clear, read, then fill: the descriptions come from the parameter objects just read.
            // If reading throws, the table is left empty, false is returned, and the error goes
            // only to the console.
            try
            {
                ClearDatas();
                ReadAllParam();
                CreateDatas();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Adds five rows, one per card type. Each description is taken from the Descript of a
        /// freshly read parameter object, so ReadAllParam must run first.
        /// </summary>
        void CreateDatas()
        {
            string sName;
            string sDesc;
            Byte funCode;

            //远程口令设置
            sName = CConfig.getStrText(Constant.EStrText.S_MeterPWDCF);
            // The meter password row shows a fixed mask instead of the stored value, and it is the
            // only row given MeterMode 0.
            sDesc = "****";
            funCode = Convert.ToByte(ECardFunCode.MeterPWD);
            AddRowData(funCode, sName, sDesc, 0);

            //常规报警参数
            sName = CConfig.getStrText(Constant.EStrText.S_AlarmCF);
            sDesc = m_ParamAlarm.Descript;
            funCode = Convert.ToByte(ECardFunCode.Alarm);
            AddRowData(funCode, sName, sDesc, 1);

            //一户一表SOS
            sName = CConfig.getStrText(Constant.EStrText.S_SOSCF);
            sDesc = m_ParamSOS.Descript;
            funCode = Convert.ToByte(ECardFunCode.SOS);
            AddRowData(funCode, sName, sDesc, 1);

            //价格参数
            sName = CConfig.getStrText(Constant.EStrText.S_TarPriceCF);
            sDesc = m_ParamTarPrice.Descript;
            funCode = Convert.ToByte(ECardFunCode.TarPrice);
            AddRowData(funCode, sName, sDesc, 1);

            //阶梯参数
            sName = CConfig.getStrText(Constant.EStrText.S_TarParamCF);
            sDesc = m_ParamTarffs.Descript;
            funCode = Convert.ToByte(ECardFunCode.TarParam);
            AddRowData(funCode, sName, sDesc, 1);

        }

        //检索所有的功能卡属性
        void InitData()
        {
            try
            {
                // The columns come first, so a failed read leaves a table that Refesh can fill.
                CreateColumns();
                ReadAllParam();
                CreateDatas();

            }
            catch (Exception ex)
            {
                CToolunit.showMessHintError(ex.Message);
            }
        }

        public DataTable getTable()
        {
            // Always the same instance, so anything holding it sees the rows replaced after each
            // Refesh.
            return m_Tb;
        }
    }
}
