/*
 * Edits the card password as 8 hex digits through the frmUpdParam dialog. Unlike the plain
 * parameter dialogs, its save step writes to the database at once. It then reloads CConfig.MF_KeyA
 * from the database, so later card operations use the new key.
 */
using System.Windows.Forms;
using ZENTEDOR.DB;

namespace ZENTEDOR.SysSet
{
    /// <summary>
    /// 卡密码：8 hex digits, saved at once; the card key is read again.
    /// </summary>
    public class frmKeyAPwd : frmUpdParam
    {
        private static frmKeyAPwd m_frm = null;
        public static new frmKeyAPwd getClass()
        {
            if (m_frm == null)
            {
                m_frm = new frmKeyAPwd();
                // Clearing the instance on close makes the next getClass build a fresh form.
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

        public void InitForm(CParam_CardPWD Data)
        {
            Init(3083, CConfig.getStrText(3146), Data.CardPWD, null, null, () =>
            {
                string sPwd = edtValue1.Text.Trim().ToUpper();
                byte[] Pwd = CToolunit.HexStrToBuff(sPwd);
                // "0A1B2C3D" passes. Six or ten digits, or any character that is not a hex digit,
                // is refused.
                if (Pwd == null || Pwd.Length != 4)
                {
                    CToolunit.showMessHintError(string.Format(CConfig.getStrText(3147), lbValue1.Text));
                    return false;
                }
                Data.CardPWD = sPwd;
                CSysParamDB.getClass().UpdCardPWDParam(Data);
                CConfig.MF_KeyA = CSysParamDB.getClass().getKeyAPass();
                return true;
            });
        }
    }
}
