namespace ZENTEDOR
{
    partial class frmReCharge
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReCharge));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.edtSumReChageMoney = new DevExpress.XtraEditors.TextEdit();
            this.lbSumReChageMoney = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.edtRemaining = new DevExpress.XtraEditors.TextEdit();
            this.lbRemaining = new System.Windows.Forms.Label();
            this.edtChanges = new DevExpress.XtraEditors.TextEdit();
            this.lbChanges = new System.Windows.Forms.Label();
            this.edtReceived = new DevExpress.XtraEditors.TextEdit();
            this.lbReceived = new System.Windows.Forms.Label();
            this.edtCharge = new DevExpress.XtraEditors.TextEdit();
            this.lbCharge = new System.Windows.Forms.Label();
            this.edtUserName = new DevExpress.XtraEditors.TextEdit();
            this.lbUserName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSumReChageMoney.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRemaining.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtChanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtReceived.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCharge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(347, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 37);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirm.Image")));
            this.btnConfirm.Location = new System.Drawing.Point(247, 242);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(94, 37);
            this.btnConfirm.TabIndex = 13;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(433, 229);
            this.xtraTabControl1.TabIndex = 12;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.HeaderActive.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xtraTabPage1.Appearance.HeaderActive.Options.UseFont = true;
            this.xtraTabPage1.Controls.Add(this.edtSumReChageMoney);
            this.xtraTabPage1.Controls.Add(this.lbSumReChageMoney);
            this.xtraTabPage1.Controls.Add(this.label2);
            this.xtraTabPage1.Controls.Add(this.edtRemaining);
            this.xtraTabPage1.Controls.Add(this.lbRemaining);
            this.xtraTabPage1.Controls.Add(this.edtChanges);
            this.xtraTabPage1.Controls.Add(this.lbChanges);
            this.xtraTabPage1.Controls.Add(this.edtReceived);
            this.xtraTabPage1.Controls.Add(this.lbReceived);
            this.xtraTabPage1.Controls.Add(this.edtCharge);
            this.xtraTabPage1.Controls.Add(this.lbCharge);
            this.xtraTabPage1.Controls.Add(this.edtUserName);
            this.xtraTabPage1.Controls.Add(this.lbUserName);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Padding = new System.Windows.Forms.Padding(5);
            this.xtraTabPage1.Size = new System.Drawing.Size(427, 200);
            this.xtraTabPage1.Text = "充值";
            // 
            // edtSumReChageMoney
            // 
            this.edtSumReChageMoney.EditValue = "0.00";
            this.edtSumReChageMoney.Enabled = false;
            this.edtSumReChageMoney.Location = new System.Drawing.Point(215, 70);
            this.edtSumReChageMoney.Name = "edtSumReChageMoney";
            this.edtSumReChageMoney.Properties.Mask.EditMask = "f2";
            this.edtSumReChageMoney.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtSumReChageMoney.Size = new System.Drawing.Size(100, 20);
            this.edtSumReChageMoney.TabIndex = 14;
            // 
            // lbSumReChageMoney
            // 
            this.lbSumReChageMoney.AutoSize = true;
            this.lbSumReChageMoney.Location = new System.Drawing.Point(49, 73);
            this.lbSumReChageMoney.Name = "lbSumReChageMoney";
            this.lbSumReChageMoney.Size = new System.Drawing.Size(77, 14);
            this.lbSumReChageMoney.TabIndex = 13;
            this.lbSumReChageMoney.Text = "累计充值(元)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(49, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(283, 14);
            this.label2.TabIndex = 12;
            this.label2.Text = "Please put the user card on the card programmer!";
            // 
            // edtRemaining
            // 
            this.edtRemaining.EditValue = "0.00";
            this.edtRemaining.Enabled = false;
            this.edtRemaining.Location = new System.Drawing.Point(215, 44);
            this.edtRemaining.Name = "edtRemaining";
            this.edtRemaining.Properties.Mask.EditMask = "f2";
            this.edtRemaining.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtRemaining.Size = new System.Drawing.Size(100, 20);
            this.edtRemaining.TabIndex = 11;
            // 
            // lbRemaining
            // 
            this.lbRemaining.AutoSize = true;
            this.lbRemaining.Location = new System.Drawing.Point(49, 47);
            this.lbRemaining.Name = "lbRemaining";
            this.lbRemaining.Size = new System.Drawing.Size(77, 14);
            this.lbRemaining.TabIndex = 10;
            this.lbRemaining.Text = "剩余金额(元)";
            // 
            // edtChanges
            // 
            this.edtChanges.EditValue = "0.00";
            this.edtChanges.Enabled = false;
            this.edtChanges.Location = new System.Drawing.Point(215, 148);
            this.edtChanges.Name = "edtChanges";
            this.edtChanges.Properties.Mask.EditMask = "f2";
            this.edtChanges.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtChanges.Size = new System.Drawing.Size(100, 20);
            this.edtChanges.TabIndex = 9;
            // 
            // lbChanges
            // 
            this.lbChanges.AutoSize = true;
            this.lbChanges.Location = new System.Drawing.Point(49, 151);
            this.lbChanges.Name = "lbChanges";
            this.lbChanges.Size = new System.Drawing.Size(53, 14);
            this.lbChanges.TabIndex = 8;
            this.lbChanges.Text = "找零(元)";
            // 
            // edtReceived
            // 
            this.edtReceived.EditValue = "0.00";
            this.edtReceived.Location = new System.Drawing.Point(215, 122);
            this.edtReceived.Name = "edtReceived";
            this.edtReceived.Properties.Mask.EditMask = "f2";
            this.edtReceived.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtReceived.Size = new System.Drawing.Size(100, 20);
            this.edtReceived.TabIndex = 7;
            this.edtReceived.KeyUp += new System.Windows.Forms.KeyEventHandler(this.edtReceived_KeyUp);
            // 
            // lbReceived
            // 
            this.lbReceived.AutoSize = true;
            this.lbReceived.Location = new System.Drawing.Point(49, 125);
            this.lbReceived.Name = "lbReceived";
            this.lbReceived.Size = new System.Drawing.Size(53, 14);
            this.lbReceived.TabIndex = 6;
            this.lbReceived.Text = "收款(元)";
            // 
            // edtCharge
            // 
            this.edtCharge.EditValue = "0.00";
            this.edtCharge.Location = new System.Drawing.Point(215, 96);
            this.edtCharge.Name = "edtCharge";
            this.edtCharge.Properties.Mask.EditMask = "f2";
            this.edtCharge.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtCharge.Size = new System.Drawing.Size(100, 20);
            this.edtCharge.TabIndex = 5;
            this.edtCharge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtCharge_KeyDown);
            this.edtCharge.KeyUp += new System.Windows.Forms.KeyEventHandler(this.edtCharge_KeyUp);
            // 
            // lbCharge
            // 
            this.lbCharge.AutoSize = true;
            this.lbCharge.Location = new System.Drawing.Point(49, 99);
            this.lbCharge.Name = "lbCharge";
            this.lbCharge.Size = new System.Drawing.Size(77, 14);
            this.lbCharge.TabIndex = 4;
            this.lbCharge.Text = "充值金额(元)";
            // 
            // edtUserName
            // 
            this.edtUserName.Enabled = false;
            this.edtUserName.Location = new System.Drawing.Point(215, 18);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(140, 20);
            this.edtUserName.TabIndex = 1;
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(49, 21);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(31, 14);
            this.lbUserName.TabIndex = 0;
            this.lbUserName.Text = "姓名";
            // 
            // frmReCharge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 284);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.xtraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmReCharge";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.frmReCharge_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReCharge_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSumReChageMoney.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRemaining.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtChanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtReceived.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCharge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.TextEdit edtChanges;
        private System.Windows.Forms.Label lbChanges;
        private DevExpress.XtraEditors.TextEdit edtReceived;
        private System.Windows.Forms.Label lbReceived;
        private DevExpress.XtraEditors.TextEdit edtCharge;
        private System.Windows.Forms.Label lbCharge;
        private DevExpress.XtraEditors.TextEdit edtUserName;
        private System.Windows.Forms.Label lbUserName;
        private DevExpress.XtraEditors.TextEdit edtRemaining;
        private System.Windows.Forms.Label lbRemaining;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit edtSumReChageMoney;
        private System.Windows.Forms.Label lbSumReChageMoney;
    }
}
