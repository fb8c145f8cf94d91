/*
 * Holds integer keys that CConfig.getStrText turns into display text for house status, bill types
 * and function card names, so that forms and reports can use these names instead of bare numbers.
 */
namespace ZENTEDOR.Constant
{
    /// <summary>
    /// Resource keys for CConfig.getStrText.
    /// </summary>
    class EStrText
    {
        //门牌状态
        public const int S_FREE = 3120;
        public const int S_NOFREE = 3121;

        //交易类型
        public const int SBill_Charge = 3122;
        public const int SBill_Checkout = 3123;
        public const int SBill_Prestore_New = 3124;
        public const int SBill_Prestore_Reissue = 3125;

        //功能卡名称，与CRdFunCardDB读卡显示的名称相同
        public const int S_MeterPWDCF = 3082;
        public const int S_AlarmCF = 3067;
        public const int S_SOSCF = 3102;
        public const int S_TarPriceCF = 3068;
        public const int S_TarParamCF = 3069;
    }
}
