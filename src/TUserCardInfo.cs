/*
 * One value struct holding a user card's identity, balance copy and rate data.
 */
namespace ZENTEDOR
{
    public struct TUserCardInfo
    {
        public string CardSN;                 // 物理卡号（用于确定卡属于哪个户口）
        public ECardFunCode FunCode;          //卡类型功能码
        public uint BCode;                    // 卡密码
        public double CardMoney;              // 卡内余额备份（此余额用于回收时退款使用）
        public byte DataLen;                  // 时段费率数据长度(固定为128)
        /// <summary>
        /// Null in a default struct; DataLen is a separate field, not this array's length.
        /// </summary>
        public byte[] buff;                   // 时段费率数据内容
    }
}
