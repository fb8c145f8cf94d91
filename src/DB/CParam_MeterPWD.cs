namespace ZENTEDOR.DB
{
    /// <summary>
    /// 清零密码参数
    /// </summary>
    public class CParam_MeterPWD
    {
        /// <summary>
        /// 密码
        /// </summary>
        public ushort Pwd;


        /// <summary>
        /// 卡数据
        /// </summary>
        public byte[] CardBuf;
    }
}
