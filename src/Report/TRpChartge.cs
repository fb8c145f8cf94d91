/*
 * One value struct holding a single recharge report row, with amounts before and after payment.
 */
using System;

namespace ZENTEDOR.Report
{
    public struct TRpChartge
    {
        public string BillCode;         //  交易账单号
        public string HouseNO;          //  表计账号
        public double Remaining;        //  充值前剩余金额
        public double Recharge;         //  充值金额
        public double Received;         //  实收金额
        public double Changes;          //  收找零
        public double Refund;           //  退款
        /// <summary>
        /// Unlike its neighbours, this field name is lowercase.
        /// </summary>
        public DateTime time;           //  交易时间
        public string Operator;         //  交易人员
        public string ComputerInfo;     //  计算机信息
    }
}
