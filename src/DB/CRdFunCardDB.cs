/*
 * Turns a list of card entries into a three-column DataTable of function code, card name and
 * description for display. One shared instance owns the table. Parse empties it and adds one row
 * per entry whose function code has a card name, taken from CConfig.getStrText. getTable hands out
 * that same table object, so later Parse or Clear calls change what earlier callers hold.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZENTEDOR.DB
{
    class CRdFunCardDB
    {
        private static CRdFunCardDB m_Obj = null;

        /// <summary>
        /// 获取本实体类的唯一实例
        /// </summary>
        /// <returns></returns>
        public static CRdFunCardDB getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new CRdFunCardDB();
                // Columns are added only once, when the shared instance is first created; a second
                // CreateColumns call would try to add duplicate column names, which DataTable
                // rejects.
                m_Obj.CreateColumns();

            }
            return m_Obj;

        }

        private void CreateColumns()
        {
            DataColumn Col = null;

            //第一列
            Col = new DataColumn("FunCode", Type.GetType("System.Int32"));
            m_Tb.Columns.Add(Col);

            //第二列
            Col = new DataColumn("CardName", Type.GetType("System.String"));
            m_Tb.Columns.Add(Col);

            //第三列
            Col = new DataColumn("ParamDescript", Type.GetType("System.String"));
            m_Tb.Columns.Add(Col);

        }

        /// <summary>
        /// Returns the live table, not a copy.
        /// </summary>
        public DataTable getTable()
        {
            return m_Tb;
        }


        #region ====================== 私有方法和属性 ============================
        private DataTable m_Tb = new DataTable();


        private void AddRowData(ECardFunCode FunCode, string ParamDescript)
        {
            //卡名
            string CardName = "";
            switch (FunCode)
            {
                case ECardFunCode.Alarm:
                    CardName = CConfig.getStrText(Constant.EStrText.S_AlarmCF);
                    break;
                case ECardFunCode.CardPWD:
                    CardName = CConfig.getStrText(3083);
                    break;
                case ECardFunCode.ClearData:
                    CardName = CConfig.getStrText(3070);
                    break;
                case ECardFunCode.MeterMode:
                    CardName = CConfig.getStrText(3084);
                    break;
                case ECardFunCode.MeterPWD:
                    CardName = CConfig.getStrText(Constant.EStrText.S_MeterPWDCF);
                    break;
                case ECardFunCode.OneDec:
                    CardName = CConfig.getStrText(3066);
                    break;
                case ECardFunCode.OneDecTime:
                    CardName = CConfig.getStrText(3098);
                    break;
                case ECardFunCode.SOS:
                    CardName = CConfig.getStrText(Constant.EStrText.S_SOSCF);
                    break;
                case ECardFunCode.TarParam:
                    CardName = CConfig.getStrText(Constant.EStrText.S_TarParamCF);
                    break;
                case ECardFunCode.TarPrice:
                    CardName = CConfig.getStrText(Constant.EStrText.S_TarPriceCF);
                    break;
                case ECardFunCode.TimePrice:
                    CardName = CConfig.getStrText(3085);
                    break;
                case ECardFunCode.Return:
                    CardName = CConfig.getStrText(1129);
                    break;
                default:
                    // UserCard, Ident, Bill_SN and any code outside the listed cases return here,
                    // so that entry adds no row.
                    return;
            }

            // NewRow gives a row with this table's columns; it becomes part of the table only when
            // it is added below.
            DataRow Row = m_Tb.NewRow();
            Row["FunCode"] = FunCode;
            Row["CardName"] = CardName;
            Row["ParamDescript"] = ParamDescript;


            m_Tb.Rows.Add(Row);
        }

        public void Clear()
        {
            m_Tb.Clear();
        }


        public void Parse(List<TCardInfo> CardInfoList)
        {
            // The table is emptied before the null check, so a null list leaves an empty table.
            Clear();

            if (CardInfoList == null) return;

            // Rows follow list order, and duplicate codes give duplicate rows.
            foreach (TCardInfo CardInfo in CardInfoList)
            {
                AddRowData(CardInfo.FunCode, CardInfo.Descript);
            }
        }

        #endregion



    }
}
