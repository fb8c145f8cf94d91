namespace ZENTEDOR.DB
{
    /// <summary>
    /// 报警参数
    /// </summary>
    public class CParam_Alarm
    {
        /// <summary>
        /// 报警金额1
        /// </summary>
        public double m1; 
        /// <summary>
        /// 报警金额2
        /// </summary>
        public double m2;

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
