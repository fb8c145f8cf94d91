namespace ZENTEDOR.DB
{
    /// <summary>
    /// 一度电费时间间隔
    /// </summary>
   public  class CParam_OneDecTime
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
