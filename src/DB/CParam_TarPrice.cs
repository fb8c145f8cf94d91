namespace ZENTEDOR.DB
{
    /// <summary>
    /// 尖峰平谷电价
    /// </summary>
    public class CParam_TarPrice
    {
        /// <summary>
        /// 尖峰电价
        /// </summary>
        public double T1;

        /// <summary>
        /// 平谷电价
        /// </summary>
        public double T2;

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
