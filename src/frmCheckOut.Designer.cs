namespace ZENTEDOR
{
    partial class frmCheckOut
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckOut));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.edtRefund = new DevExpress.XtraEditors.TextEdit();
            this.lbRefund = new System.Windows.Forms.Label();
            this.edtSumReChageMoney = new DevExpress.XtraEditors.TextEdit();
            this.lbSumReChageMoney = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.edtRemaining = new DevExpress.XtraEditors.TextEdit();
            this.lbRemaining = new System.Windows.Forms.Label();
            this.edtUserName = new DevExpress.XtraEditors.TextEdit();
            this.lbUserName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefund.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSumReChageMoney.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRemaining.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(347, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 37);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirm.Image")));
            this.btnConfirm.Location = new System.Drawing.Point(247, 242);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(94, 37);
            this.btnConfirm.TabIndex = 16;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(433, 229);
            this.xtraTabControl1.TabIndex = 15;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.HeaderActive.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xtraTabPage1.Appearance.HeaderActive.Options.UseFont = true;
            this.xtraTabPage1.Controls.Add(this.edtRefund);
            this.xtraTabPage1.Controls.Add(this.lbRefund);
            this.xtraTabPage1.Controls.Add(this.edtSumReChageMoney);
            this.xtraTabPage1.Controls.Add(this.lbSumReChageMoney);
            this.xtraTabPage1.Controls.Add(this.label2);
            this.xtraTabPage1.Controls.Add(this.edtRemaining);
            this.xtraTabPage1.Controls.Add(this.lbRemaining);
            this.xtraTabPage1.Controls.Add(this.edtUserName);
            this.xtraTabPage1.Controls.Add(this.lbUserName);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Padding = new System.Windows.Forms.Padding(5);
            this.xtraTabPage1.Size = new System.Drawing.Size(427, 200);
            this.xtraTabPage1.Text = "退款";
            // 
            // edtRefund
            // 
            this.edtRefund.EditValue = "0.00";
            this.edtRefund.Location = new System.Drawing.Point(206, 123);
            this.edtRefund.Name = "edtRefund";
            this.edtRefund.Properties.Mask.EditMask = "f2";
            this.edtRefund.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtRefund.Size = new System.Drawing.Size(100, 20);
            this.edtRefund.TabIndex = 18;
            // 
            // lbRefund
            // 
            this.lbRefund.AutoSize = true;
            this.lbRefund.Location = new System.Drawing.Point(51, 126);
            this.lbRefund.Name = "lbRefund";
            this.lbRefund.Size = new System.Drawing.Size(77, 14);
            this.lbRefund.TabIndex = 17;
            this.lbRefund.Text = "实际退款(元)";
            // 
            // edtSumReChageMoney
            // 
            this.edtSumReChageMoney.EditValue = "0.00";
            this.edtSumReChageMoney.Enabled = false;
            this.edtSumReChageMoney.Location = new System.Drawing.Point(206, 97);
            this.edtSumReChageMoney.Name = "edtSumReChageMoney";
            this.edtSumReChageMoney.Properties.Mask.EditMask = "f2";
            this.edtSumReChageMoney.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtSumReChageMoney.Size = new System.Drawing.Size(100, 20);
            this.edtSumReChageMoney.TabIndex = 16;
            // 
            // lbSumReChageMoney
            // 
            this.lbSumReChageMoney.AutoSize = true;
            this.lbSumReChageMoney.Location = new System.Drawing.Point(51, 100);
            this.lbSumReChageMoney.Name = "lbSumReChageMoney";
            this.lbSumReChageMoney.Size = new System.Drawing.Size(77, 14);
            this.lbSumReChageMoney.TabIndex = 15;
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
            this.edtRemaining.Location = new System.Drawing.Point(206, 71);
            this.edtRemaining.Name = "edtRemaining";
            this.edtRemaining.Properties.Mask.EditMask = "f2";
            this.edtRemaining.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edtRemaining.Size = new System.Drawing.Size(100, 20);
            this.edtRemaining.TabIndex = 11;
            // 
            // lbRemaining
            // 
            this.lbRemaining.AutoSize = true;
            this.lbRemaining.Location = new System.Drawing.Point(51, 74);
            this.lbRemaining.Name = "lbRemaining";
            this.lbRemaining.Size = new System.Drawing.Size(77, 14);
            this.lbRemaining.TabIndex = 10;
            this.lbRemaining.Text = "剩余金额(元)";
            // 
            // edtUserName
            // 
            this.edtUserName.Enabled = false;
            this.edtUserName.Location = new System.Drawing.Point(206, 45);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(140, 20);
            this.edtUserName.TabIndex = 1;
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(51, 48);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(31, 14);
            this.lbUserName.TabIndex = 0;
            this.lbUserName.Text = "姓名";
            // 
            // frmCheckOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 283);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.xtraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmCheckOut";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCheckOut_FormClosed);
            this.Shown += new System.EventHandler(this.frmCheckOut_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefund.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSumReChageMoney.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRemaining.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit edtRemaining;
        private System.Windows.Forms.Label lbRemaining;
        private DevExpress.XtraEditors.TextEdit edtUserName;
        private System.Windows.Forms.Label lbUserName;
        private DevExpress.XtraEditors.TextEdit edtRefund;
        private System.Windows.Forms.Label lbRefund;
        private DevExpress.XtraEditors.TextEdit edtSumReChageMoney;
        private System.Windows.Forms.Label lbSumReChageMoney;
    }
}
