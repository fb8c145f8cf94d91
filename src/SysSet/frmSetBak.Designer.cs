namespace ZENTEDOR.SysSet
{
    partial class frmSetBak : global::System.Windows.Forms.Form
    {
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbType;
        private global::System.Windows.Forms.Label lbAutoBak;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDay_Week;
        private DevExpress.XtraEditors.TimeSpanEdit edtStartTime;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnBakUp;
        private global::System.Windows.Forms.Label lbBakDir;
        private DevExpress.XtraEditors.ButtonEdit btnEdtDir;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.SimpleButton btnRestore;
        private DevExpress.XtraEditors.SimpleButton btnSave;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmSetBak));
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnBakUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdtDir = new DevExpress.XtraEditors.ButtonEdit();
            this.lbBakDir = new global::System.Windows.Forms.Label();
            this.edtStartTime = new DevExpress.XtraEditors.TimeSpanEdit();
            this.cmbDay_Week = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbAutoBak = new global::System.Windows.Forms.Label();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.btnRestore = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((global::System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.btnEdtDir.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.edtStartTime.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.cmbDay_Week.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new global::System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new global::System.Drawing.Size(443, 234);
            this.xtraTabControl1.TabIndex = 21;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.HeaderActive.Font = new global::System.Drawing.Font("Tahoma", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xtraTabPage1.Appearance.HeaderActive.Options.UseFont = true;
            this.xtraTabPage1.Appearance.HeaderDisabled.Font = new global::System.Drawing.Font("Tahoma", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xtraTabPage1.Appearance.HeaderDisabled.Options.UseFont = true;
            this.xtraTabPage1.Controls.Add(this.btnSave);
            this.xtraTabPage1.Controls.Add(this.btnBakUp);
            this.xtraTabPage1.Controls.Add(this.btnEdtDir);
            this.xtraTabPage1.Controls.Add(this.lbBakDir);
            this.xtraTabPage1.Controls.Add(this.edtStartTime);
            this.xtraTabPage1.Controls.Add(this.cmbDay_Week);
            this.xtraTabPage1.Controls.Add(this.cmbType);
            this.xtraTabPage1.Controls.Add(this.lbAutoBak);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Padding = new global::System.Windows.Forms.Padding(5);
            this.xtraTabPage1.Size = new global::System.Drawing.Size(437, 205);
            this.xtraTabPage1.Text = "数据库备份";
            // 
            // btnSave
            // 
            this.btnSave.Image = ((global::System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new global::System.Drawing.Point(142, 119);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new global::System.Drawing.Size(102, 28);
            this.btnSave.TabIndex = 25;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new global::System.EventHandler(this.btnSave_Click);
            // 
            // btnBakUp
            // 
            this.btnBakUp.Image = ((global::System.Drawing.Image)(resources.GetObject("btnBakUp.Image")));
            this.btnBakUp.Location = new global::System.Drawing.Point(247, 119);
            this.btnBakUp.Name = "btnBakUp";
            this.btnBakUp.Size = new global::System.Drawing.Size(102, 28);
            this.btnBakUp.TabIndex = 24;
            this.btnBakUp.Text = "立即备份";
            this.btnBakUp.Click += new global::System.EventHandler(this.btnBakUp_Click);
            // 
            // btnEdtDir
            // 
            this.btnEdtDir.Location = new global::System.Drawing.Point(142, 93);
            this.btnEdtDir.Name = "btnEdtDir";
            this.btnEdtDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnEdtDir.Size = new global::System.Drawing.Size(279, 20);
            this.btnEdtDir.TabIndex = 10;
            this.btnEdtDir.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEdtDir_ButtonClick);
            // 
            // lbBakDir
            // 
            this.lbBakDir.AutoSize = true;
            this.lbBakDir.Location = new global::System.Drawing.Point(29, 96);
            this.lbBakDir.Name = "lbBakDir";
            this.lbBakDir.Size = new global::System.Drawing.Size(55, 14);
            this.lbBakDir.TabIndex = 9;
            this.lbBakDir.Text = "备份目录";
            // 
            // edtStartTime
            // 
            this.edtStartTime.EditValue = global::System.TimeSpan.Parse("00:00:00");
            this.edtStartTime.Location = new global::System.Drawing.Point(312, 59);
            this.edtStartTime.Name = "edtStartTime";
            this.edtStartTime.Properties.AllowEditDays = false;
            this.edtStartTime.Properties.AllowEditSeconds = false;
            this.edtStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edtStartTime.Properties.DisplayFormat.FormatString = "HH:mm";
            this.edtStartTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edtStartTime.Properties.Mask.EditMask = "HH:mm";
            this.edtStartTime.Properties.TimeEditStyle = DevExpress.XtraEditors.Repository.TimeEditStyle.SpinButtons;
            this.edtStartTime.Properties.TouchUIMaxValue = new global::System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.edtStartTime.Properties.TouchUIMinValue = new global::System.DateTime(((long)(0)));
            this.edtStartTime.Size = new global::System.Drawing.Size(56, 20);
            this.edtStartTime.TabIndex = 8;
            // 
            // cmbDay_Week
            // 
            this.cmbDay_Week.Location = new global::System.Drawing.Point(222, 59);
            this.cmbDay_Week.Name = "cmbDay_Week";
            this.cmbDay_Week.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDay_Week.Properties.Items.AddRange(new object[] {
            "电表模式",
            "定时器模式"});
            this.cmbDay_Week.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbDay_Week.Size = new global::System.Drawing.Size(84, 20);
            this.cmbDay_Week.TabIndex = 6;
            // 
            // cmbType
            // 
            this.cmbType.Location = new global::System.Drawing.Point(142, 59);
            this.cmbType.Name = "cmbType";
            this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbType.Properties.Items.AddRange(new object[] {
            "不启用",
            "每月",
            "每周",
            "每日"});
            this.cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbType.Size = new global::System.Drawing.Size(74, 20);
            this.cmbType.TabIndex = 5;
            this.cmbType.SelectedIndexChanged += new global::System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lbAutoBak
            // 
            this.lbAutoBak.AutoSize = true;
            this.lbAutoBak.Location = new global::System.Drawing.Point(29, 62);
            this.lbAutoBak.Name = "lbAutoBak";
            this.lbAutoBak.Size = new global::System.Drawing.Size(55, 14);
            this.lbAutoBak.TabIndex = 4;
            this.lbAutoBak.Text = "自动备份";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Appearance.HeaderActive.Font = new global::System.Drawing.Font("Tahoma", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xtraTabPage2.Appearance.HeaderActive.Options.UseFont = true;
            this.xtraTabPage2.Controls.Add(this.btnRestore);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new global::System.Drawing.Size(437, 205);
            this.xtraTabPage2.Text = "恢复数据库";
            // 
            // btnRestore
            // 
            this.btnRestore.Image = ((global::System.Drawing.Image)(resources.GetObject("btnRestore.Image")));
            this.btnRestore.Location = new global::System.Drawing.Point(29, 20);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new global::System.Drawing.Size(160, 28);
            this.btnRestore.TabIndex = 25;
            this.btnRestore.Text = "恢复数据库";
            this.btnRestore.Click += new global::System.EventHandler(this.btnRestore_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((global::System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new global::System.Drawing.Point(356, 247);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(94, 37);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "关闭";
            this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetBak
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(467, 289);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.xtraTabControl1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSetBak";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.frmSetBak_FormClosed);
            ((global::System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.btnEdtDir.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.edtStartTime.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.cmbDay_Week.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
