/*
 * Covers the backup settings window, an immediate backup, a restore through the main form, and the
 * rule that decides when an automatic backup falls due. Window steps run inside Ui.Run. Results
 * are then read back through CSysParamDB, through CHouseDB, or by a direct SQLite query on the
 * backup file. Each backup goes into a new folder of its own under TestEnv.Dir, so exactly one
 * .bak file is expected there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;
using ZENTEDOR.DB;
using ZENTEDOR.SysSet;

namespace ZENTEDOR.Tests
{
    public class BackupTests
    {
        private static string NewDir()
        {
            // The "N" format gives 32 hex digits without hyphens, so every call names a folder
            // that is not yet used.
            return Path.Combine(TestEnv.Dir, "bak-" + Guid.NewGuid().ToString("N"));
        }

        private static string AddHouse()
        {
            THouse House = new THouse();
            // NewHouseNO gives a fresh number, so the row can later be found, or missed, by that
            // number alone.
            House.HouseNO = TestEnv.NewHouseNO();
            Assert.True(CHouseDB.getClass().Add(House));
            return House.HouseNO;
        }

        /// <summary>
        /// Backup now in the backup window, into sDir; gives the file written.
        /// </summary>
        private static string BackUpNow(string sDir)
        {
            CParam_Bak Param = new CParam_Bak();
            CSysParamDB.getClass().getBakParam(ref Param);
            Param.BakDir = sDir;
            frmSetBak frm = frmSetBak.getClass();
            frm.InitForm(Param);
            frm.Show();
            Ui.Click(frm, "btnBakUp");
            // Message 3139 is expected after the backup succeeds, before the window is closed
            // through its static CloseForm.
            Assert.Equal(CConfig.getStrText(3139), Ui.LastMessage());
            frmSetBak.CloseForm();
            // Single throws on zero or several files, which is why each call gets a fresh folder.
            return Directory.GetFiles(sDir, "*.bak").Single();
        }

        [Fact]
        public void SettingsSavedInTheBackupWindowAreReadBack()
        {
            string sDir = NewDir();
            Ui.Run(() =>
            {
                CParam_Bak Param = new CParam_Bak();
                CSysParamDB.getClass().getBakParam(ref Param);
                frmSetBak frm = frmSetBak.getClass();
                frm.InitForm(Param);
                frm.Show();
                Ui.Ctl<ComboBox>(frm, "cmbType").SelectedIndex = 2;
                Ui.Ctl<ComboBox>(frm, "cmbDay_Week").SelectedIndex = 3;
                // "99:99" is typed after "08:30", and the saved start of 8:30 shows that the
                // invalid time must not replace the valid one.
                Ui.Ctl<TextBox>(frm, "edtStartTime").Text = "08:30";
                Ui.Ctl<TextBox>(frm, "edtStartTime").Text = "99:99";
                Ui.Ctl<Control>(frm, "btnEdtDir").Text = sDir;
                Ui.Click(frm, "btnSave");
                Assert.Equal(CConfig.getStrText(3137), Ui.LastMessage());
                frmSetBak.CloseForm();
            });

            CParam_Bak Saved = new CParam_Bak();
            CSysParamDB.getClass().getBakParam(ref Saved);
            // The hour and minute are compared as bytes because boxed values only equal each other
            // when their types match.
            Assert.Equal(new object[] { 2, 3, (byte)8, (byte)30, sDir },
                new object[] { Saved.BakCycle, Saved.BakDay_Week, Saved.StartHour, Saved.StartMin, Saved.BakDir });
        }

        [Fact]
        public void BackupNowWritesACopyWithTheRows()
        {
            string sHouseNO = AddHouse(), sFile = null;
            Ui.Run(() => sFile = BackUpNow(NewDir()));

            // Opens the backup file itself with SQLite; a count of 1 proves that the house added
            // before the backup is in the copy.
            using (SqliteConnection Conn = new SqliteConnection("Data Source=" + sFile))
            using (SqliteCommand Cmd = new SqliteCommand("select count(*) from tHouse where HouseNO = @no", Conn))
            {
                Conn.Open();
                Cmd.Parameters.AddWithValue("@no", sHouseNO);
                Assert.Equal(1L, Convert.ToInt64(Cmd.ExecuteScalar()));
            }
        }

        [Fact]
        public void RestoreBringsBackTheRowsOfTheBackup()
        {
            string sKept = AddHouse(), sFile = null;
            Ui.Run(() => sFile = BackUpNow(NewDir()));
            // After the backup, the kept house is deleted and a later one is added. The restore
            // must bring back the first and drop the second, so it replaces the rows rather than
            // merging them.
            CHouseDB.getClass().Del(sKept);
            string sLater = AddHouse();

            Ui.Run(() => Assert.True(frmMain.getClass().RestoreDB(sFile)));
            Assert.True(CHouseDB.getClass().ExsitHouseNO(sKept));
            Assert.False(CHouseDB.getClass().ExsitHouseNO(sLater));
        }

        // Wednesday 2026-12-16 09:00: the last daily, weekly (Wednesday) and monthly (the 16th)
        // times at 08:00 are today's; at 10:00, or on Thursday or the 17th, they are before.
        [Theory]
        [InlineData(3, -1, 8, "2026-12-15 08:00", true)]
        [InlineData(3, -1, 10, "2026-12-15 10:00", false)]
        [InlineData(3, -1, 8, "2026-12-16 08:00", false)]
        [InlineData(2, 3, 8, "2026-12-09 08:00", true)]
        [InlineData(2, 4, 8, "2026-12-10 08:00", false)]
        [InlineData(2, 3, 8, "2026-12-16 08:01", false)]
        [InlineData(1, 15, 8, "2026-11-16 08:00", true)]
        [InlineData(1, 16, 8, "2026-11-17 08:00", false)]
        [InlineData(1, 15, 8, "2026-12-16 08:00", false)]
        [InlineData(0, -1, 8, "2000-01-01 00:00", false)]
        public void AutomaticBackupFallsDueOncePerCycle(int iCycle, int iDay, byte Hour, string sLast, bool blnDue)
        {
            CParam_Bak Param = new CParam_Bak();
            Param.BakCycle = iCycle;
            Param.BakDay_Week = iDay;
            Param.StartHour = Hour;
            Param.LastBakTime = DateTime.Parse(sLast);
            // StartMin keeps its default, so every due time is on the hour. Trace of the second
            // row: daily at 10:00, last backup Dec 15 10:00, now Dec 16 09:00. Today's 10:00 has
            // not come yet, so the latest due time is Dec 15 10:00, which is already done, and the
            // backup is not due.
            Assert.Equal(blnDue, frmMain.IsBakDue(Param, new DateTime(2026, 12, 16, 9, 0, 0)));
        }
    }
}
