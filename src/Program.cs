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
        }
    }
}
