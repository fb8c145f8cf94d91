namespace ZENTEDOR.DB
{
    /// <summary>
    /// 救急金额参数
    /// </summary>
   public  class CParam_SOS
    {
        /// <summary>
        /// 金额
        /// </summary>
        public double Value;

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
