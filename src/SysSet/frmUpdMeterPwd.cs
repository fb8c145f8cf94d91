/*
 * Edits the meter clearing password as one number from 0 to 9999 in the frmUpdParam dialog. On OK
 * it only writes the number into the given CParam_MeterPWD and leaves storing it to the caller.
 */
using ZENTEDOR.DB;

namespace ZENTEDOR.SysSet
{
    /// <summary>
    /// 表计清零密码：0 to 9999
    /// </summary>
    public class frmUpdMeterPwd : frmUpdParam
    {
        private static frmUpdMeterPwd m_frm = null;
        public static new frmUpdMeterPwd getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmUpdMeterPwd();
                m_frm.FormClosed += delegate { m_frm = null; };
            }
            return m_frm;
        }

        public static new void CloseForm()
        {
            if (m_frm != null)
            {
                m_frm.Close();
            }
            m_frm = null;
        }

        public void InitForm(CParam_MeterPWD Data)
        {
            Init(Constant.EStrText.S_MeterPWDCF, CConfig.getStrText(3104), Data.Pwd, null, null, () =>
            {
                ushort Pwd;
                // ushort.TryParse alone accepts up to 65535, so the extra bound is what refuses
                // 10000 and above. For example, "12345" is refused and "0" is accepted.
                if (!ushort.TryParse(edtValue1.Text.Trim(), out Pwd) || Pwd > 9999)
                {
                    CToolunit.showMessHintError(string.Format(CConfig.getStrText(3148), lbValue1.Text));
                    return false;
                }
                Data.Pwd = Pwd;
                return true;
            });
        }
    }
}
