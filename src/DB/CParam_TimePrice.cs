namespace ZENTEDOR.DB
{
    /// <summary>
    /// 调价冻结时间间隔参数
    /// </summary>
    public class CParam_TimePrice
    {
        /// <summary>
        /// 时间间隔
        /// </summary>
        public double Value1;

        /// <summary>
        /// 时间间隔
        /// </summary>
        public double Value2;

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
