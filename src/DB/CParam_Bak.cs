using System;

namespace ZENTEDOR.DB
{
    /// <summary>
    /// 数据库备份参数
    /// </summary>
    public class CParam_Bak
    {
        /// <summary>
        /// 备份周期  0=不备份；1=每日；2=每周；3=每月
        /// </summary>
        public int BakCycle;

        /// <summary>
        /// 在第几天备份   [0=星期天；1=星期一.....6=星期六 ][每月：1--31; 不管当月是多少号！]
        ///备份方式=星期[-1] or 天
        /// </summary>
        public int BakDay_Week;

        /// <summary>
        /// 开始时
        /// </summary>
        public byte StartHour; 

        /// <summary>
        /// 开始分
        /// </summary>
        public byte StartMin; 


        /// <summary>
        /// 备份的目标目录
        /// </summary>
        public string BakDir;

        /// <summary>
        /// 最后一次备份时间
        /// </summary>
        public System.DateTime LastBakTime;

    }
}
