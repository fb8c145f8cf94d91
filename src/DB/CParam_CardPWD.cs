namespace ZENTEDOR.DB
{
    /// <summary>
    /// 卡密码参数
    /// </summary>
    public class CParam_CardPWD
    {
        /// <summary>
        /// 密码
        /// </summary>
        public string CardPWD;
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
