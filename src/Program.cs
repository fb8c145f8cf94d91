/*
 * Starts the program: loads the system parameters through CConfig, shows the login dialog, and
 * runs the main form only when the login returns OK.
 */
using System;
using System.Windows.Forms;

namespace ZENTEDOR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //读取系统参数
            CConfig.getClass();

            //操作员登录，取消则退出
            frmLogin.getClass().InitForm();
            if (frmLogin.getClass().ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Application.Run(frmMain.getClass());
        }
    }
}
