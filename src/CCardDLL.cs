/*
 * Shared enums and structs for the card tool. ECardFunCode values are converted to a byte and
 * written into byte 0 of the 16-byte card buffers built in the DB classes. TCardInfo pairs such a
 * code with raw card bytes and a description, which CRdFunCardDB turns into table rows.
 */
using PlayCard;
using ZENTEDOR.DB;
using System.Windows.Forms;

namespace ZENTEDOR
{
    /// <summary>
    /// 卡功能代码
    /// </summary>
    public enum ECardFunCode : int
    { 
        UserCard=0xC1,
        OneDec = 0xC2,
        Alarm = 0xC3, 
        CardPWD = 0xC4,
        TarPrice = 0xC5, //尖峰平谷
        TarParam=0xC6,
        ClearData=0xC8, //清表
        MeterPWD=0xC9,
        MeterMode=0xCA,
        TimePrice = 0xCB,
        OneDecTime=0xCC,
        SOS=0xCD,
        Ident=0xCE,

        //冻结单号卡
        Bill_SN=0xCF,
        Return=0xD0//退卡卡
         

    }
    /// <summary>
    /// 模块之间（或者窗口之间传递数据都用此结构）
    /// </summary>
    public struct TItemData
    {
        public int Idx;
        public string Text;
        public int Value;
    }

    /// <summary>
    /// 窗口状态
    /// </summary>
    public enum EFormStatus:int
    { 
      UpdData=0,
      Show=1,
      AddData=2

    }

    /// <summary>
    /// 密钥类型
    /// </summary>
    internal enum EKeyType : int
    {
      KeyA=0,
      KeyB=2
    }

    /// <summary>
    /// 语言选择
    /// </summary>
    public enum LanguageType : int
    { 
     Chinese=0,
     EngLish=1
    }
    /// <summary>
    /// 卡信息
    /// </summary>
    public struct TCardInfo
    {

        /// <summary>
        /// CRdFunCardDB.Parse reads only FunCode and Descript from each entry; codes outside its
        /// switch, such as UserCard, Ident and Bill_SN, produce no row.
        /// </summary>
        public ECardFunCode FunCode;

        //卡数据长度
        public byte DataLen;

        //卡数据
        public byte[] DataBuf;

        //卡信息描述
        public string Descript;
    }
}
