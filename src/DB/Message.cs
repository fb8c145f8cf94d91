/*
 * Plain value structs for account records, their transactions, customer groups, meter houses and
 * logins, with no methods. TBill and TBillDetail share BillCode and CardSN, TBill and THouse share
 * HouseNO, and THouse and TGroupDB share GroupID.
 */
using System;

namespace ZENTEDOR.DB
{
    public struct TBill
    {
        public uint AutoID;             // 自动ID（对应物理卡号）
        public string BillCode;         // 账单编号
        public byte BillState;         // 户口状态
        public string HouseNO;          // 表记帐户
        public string UserName;         // 户口名称
        /// <summary>
        /// A default-constructed struct leaves this at DateTime.MinValue, not the current time.
        /// </summary>
        public DateTime UpdateTime;     // 操作时间
        //配套数据库SQL表结构
        public string CardSN;           // 卡号
        public string Tel;              // 联系电话
        public string IDCard;           // 身份证
        public string ContactAddress;   // 联系地址
        public string Email;            // 电子邮箱
    }

    public struct TBillDetail
    {
        public uint AutoID;             // 自动ID（对应物理卡号）
        public string BillCode;         // 交易ID（时间）
        public string CardSN;           // 卡号
        public byte mType;              // 交易类型1-开户;2-购电;3-补卡;4-退款;5-换气;6-二次购气
        /// <summary>
        /// Stored as double, so money sums may carry binary rounding error.
        /// </summary>
        public double Money;            // 交易金额
        public DateTime UpdateTime;     // 操作时间
    }

    public struct TGroupDB
    {
        public int GroupID;        //客户ID
        public string GroupName;        //客户名字
    }

    public struct THouse
    {
        public uint HouseID;    // 标识ID
        public string HouseNO;  // 表记账号
        public uint MeterSN;    //   表端通信地址
        public byte MeterModel; //   表端型号
        public int GroupID;     //客户ID
        
    }

    public struct TLogin
    {
        public string LoginUser;
        public string LoginPWD;
        /// <summary>
        /// A byte, so any value from 0 to 255 fits.
        /// </summary>
        public byte Authorization;
    }
}
