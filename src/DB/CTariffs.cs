namespace ZENTEDOR.DB
{
    /// <summary>
    /// 一个费率时段
    /// </summary>
    public class CTariffs
    {

        /// <summary>
        /// 费率序号取值范围为0-7，对应T1-T8
        /// </summary>
        public uint RateNO; 

        /// <summary>
        /// 开始时间-时
        /// </summary>
        public uint StartTime_Hour;

        /// <summary>
        /// 开始时间-分
        /// </summary>
        public uint StartTime_Min; 

        /// <summary>
        /// 结束时间-时
        /// </summary>
        public uint EndTime_Hour; 

        /// <summary>
        /// 结束时间-分
        /// </summary>
        public uint EndTime_Min; 
    }

    /// <summary>
    /// 尖峰、平、谷时间参数
    /// </summary>
    public class CParam_Tarffs
    {

        /// <summary>
        /// 描述
        /// </summary>
        public string Descript;

        /// <summary>
        /// 卡数据
        /// </summary>
        public byte[] CardBuf;
    }


   

}
