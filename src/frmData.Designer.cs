namespace fms_monitoring
{
    partial class frmData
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmData));
            this.dgvDataTable = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cBoxMeterID = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnExportInvoice = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cBoxViewDataBy = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dtpStartCheckout = new System.Windows.Forms.DateTimePicker();
            this.btnCheckout = new System.Windows.Forms.Button();
            this.grbSearch = new System.Windows.Forms.GroupBox();
            this.btnExportData = new System.Windows.Forms.Button();
            this.grbInvoice = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dtpEndCheckout = new System.Windows.Forms.DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTable)).BeginInit();
            this.grbSearch.SuspendLayout();
            this.grbInvoice.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvDataTable
            // 
            this.dgvDataTable.AllowUserToAddRows = false;
            this.dgvDataTable.AllowUserToDeleteRows = false;
            this.dgvDataTable.AllowUserToResizeColumns = false;
            this.dgvDataTable.AllowUserToResizeRows = false;
            this.dgvDataTable.BackgroundColor = System.Drawing.Color.SteelBlue;
            this.dgvDataTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDataTable.GridColor = System.Drawing.Color.White;
            this.dgvDataTable.Location = new System.Drawing.Point(0, 54);
            this.dgvDataTable.Name = "dgvDataTable";
            this.dgvDataTable.ReadOnly = true;
            this.dgvDataTable.RowHeadersVisible = false;
            this.dgvDataTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvDataTable.Size = new System.Drawing.Size(751, 642);
            this.dgvDataTable.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.label1.Font = new System.Drawing.Font("Cambria", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1169, 51);
            this.label1.TabIndex = 28;
            this.label1.Text = "THỐNG KÊ DỮ LIỆU";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(763, 672);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(66, 19);
            this.lblResult.TabIndex = 29;
            this.lblResult.Text = "Kết quả:";
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(1083, 666);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(86, 30);
            this.btnExit.TabIndex = 0;
            this.btnExit.Text = "✖ ĐÓNG";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // dtpStart
            // 
            this.dtpStart.CalendarMonthBackground = System.Drawing.Color.SteelBlue;
            this.dtpStart.CalendarTitleBackColor = System.Drawing.SystemColors.ControlText;
            this.dtpStart.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpStart.CustomFormat = "dd-MM-yyyy HH:mm:ss";
            this.dtpStart.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(142, 69);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(219, 26);
            this.dtpStart.TabIndex = 2;
            // 
            // dtpEnd
            // 
            this.dtpEnd.CalendarMonthBackground = System.Drawing.Color.SteelBlue;
            this.dtpEnd.CalendarTitleBackColor = System.Drawing.SystemColors.ControlText;
            this.dtpEnd.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpEnd.CustomFormat = "dd-MM-yyyy HH:mm:ss";
            this.dtpEnd.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(142, 104);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(219, 26);
            this.dtpEnd.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(21, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 19);
            this.label2.TabIndex = 32;
            this.label2.Text = "Từ ngày:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(21, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 19);
            this.label3.TabIndex = 32;
            this.label3.Text = "Đến ngày:";
            // 
            // btnSearch
            // 
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSearch.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.Location = new System.Drawing.Point(25, 184);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(336, 60);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "                TÌM KIẾM DỮ LIỆU";
            this.btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cBoxMeterID
            // 
            this.cBoxMeterID.BackColor = System.Drawing.Color.SteelBlue;
            this.cBoxMeterID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxMeterID.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cBoxMeterID.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBoxMeterID.ForeColor = System.Drawing.Color.White;
            this.cBoxMeterID.FormattingEnabled = true;
            this.cBoxMeterID.Location = new System.Drawing.Point(143, 32);
            this.cBoxMeterID.Name = "cBoxMeterID";
            this.cBoxMeterID.Size = new System.Drawing.Size(217, 27);
            this.cBoxMeterID.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(21, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 19);
            this.label4.TabIndex = 32;
            this.label4.Text = "Mã đồng hồ:";
            // 
            // btnExportInvoice
            // 
            this.btnExportInvoice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportInvoice.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExportInvoice.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExportInvoice.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportInvoice.ForeColor = System.Drawing.Color.White;
            this.btnExportInvoice.Image = ((System.Drawing.Image)(resources.GetObject("btnExportInvoice.Image")));
            this.btnExportInvoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportInvoice.Location = new System.Drawing.Point(25, 185);
            this.btnExportInvoice.Name = "btnExportInvoice";
            this.btnExportInvoice.Size = new System.Drawing.Size(336, 60);
            this.btnExportInvoice.TabIndex = 3;
            this.btnExportInvoice.Text = "                XUẤT HÓA ĐƠN EXCEL";
            this.btnExportInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportInvoice.UseVisualStyleBackColor = true;
            this.btnExportInvoice.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(21, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 19);
            this.label5.TabIndex = 32;
            this.label5.Text = "Xem dữ liệu:";
            // 
            // cBoxViewDataBy
            // 
            this.cBoxViewDataBy.BackColor = System.Drawing.Color.SteelBlue;
            this.cBoxViewDataBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxViewDataBy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cBoxViewDataBy.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBoxViewDataBy.ForeColor = System.Drawing.Color.White;
            this.cBoxViewDataBy.FormattingEnabled = true;
            this.cBoxViewDataBy.Items.AddRange(new object[] {
            "Chi tiết",
            "Ngày",
            "Tháng"});
            this.cBoxViewDataBy.Location = new System.Drawing.Point(143, 139);
            this.cBoxViewDataBy.MaxDropDownItems = 5;
            this.cBoxViewDataBy.Name = "cBoxViewDataBy";
            this.cBoxViewDataBy.Size = new System.Drawing.Size(217, 27);
            this.cBoxViewDataBy.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(21, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 19);
            this.label6.TabIndex = 32;
            this.label6.Text = "Từ ngày:";
            // 
            // dtpStartCheckout
            // 
            this.dtpStartCheckout.CalendarMonthBackground = System.Drawing.Color.SteelBlue;
            this.dtpStartCheckout.CalendarTitleBackColor = System.Drawing.SystemColors.ControlText;
            this.dtpStartCheckout.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpStartCheckout.CustomFormat = "dd-MM-yyyy";
            this.dtpStartCheckout.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpStartCheckout.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartCheckout.Location = new System.Drawing.Point(144, 34);
            this.dtpStartCheckout.Name = "dtpStartCheckout";
            this.dtpStartCheckout.Size = new System.Drawing.Size(217, 26);
            this.dtpStartCheckout.TabIndex = 0;
            // 
            // btnCheckout
            // 
            this.btnCheckout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCheckout.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCheckout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCheckout.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckout.ForeColor = System.Drawing.Color.White;
            this.btnCheckout.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckout.Image")));
            this.btnCheckout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCheckout.Location = new System.Drawing.Point(25, 113);
            this.btnCheckout.Name = "btnCheckout";
            this.btnCheckout.Size = new System.Drawing.Size(336, 60);
            this.btnCheckout.TabIndex = 2;
            this.btnCheckout.Text = "                CHỐT SỐ HÓA ĐƠN";
            this.btnCheckout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCheckout.UseVisualStyleBackColor = true;
            this.btnCheckout.Click += new System.EventHandler(this.btnCheckout_Click);
            // 
            // grbSearch
            // 
            this.grbSearch.Controls.Add(this.btnExportData);
            this.grbSearch.Controls.Add(this.btnSearch);
            this.grbSearch.Controls.Add(this.cBoxViewDataBy);
            this.grbSearch.Controls.Add(this.dtpStart);
            this.grbSearch.Controls.Add(this.label3);
            this.grbSearch.Controls.Add(this.label5);
            this.grbSearch.Controls.Add(this.label4);
            this.grbSearch.Controls.Add(this.cBoxMeterID);
            this.grbSearch.Controls.Add(this.dtpEnd);
            this.grbSearch.Controls.Add(this.label2);
            this.grbSearch.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbSearch.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.grbSearch.Location = new System.Drawing.Point(768, 49);
            this.grbSearch.Name = "grbSearch";
            this.grbSearch.Size = new System.Drawing.Size(385, 335);
            this.grbSearch.TabIndex = 34;
            this.grbSearch.TabStop = false;
            this.grbSearch.Text = "TÌM KIẾM DỮ LIỆU";
            // 
            // btnExportData
            // 
            this.btnExportData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportData.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExportData.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExportData.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportData.ForeColor = System.Drawing.Color.White;
            this.btnExportData.Image = ((System.Drawing.Image)(resources.GetObject("btnExportData.Image")));
            this.btnExportData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportData.Location = new System.Drawing.Point(25, 256);
            this.btnExportData.Name = "btnExportData";
            this.btnExportData.Size = new System.Drawing.Size(336, 60);
            this.btnExportData.TabIndex = 33;
            this.btnExportData.Text = "                XUẤT DỮ LIỆU EXCEL";
            this.btnExportData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportData.UseVisualStyleBackColor = true;
            this.btnExportData.Click += new System.EventHandler(this.btnExportData_Click);
            // 
            // grbInvoice
            // 
            this.grbInvoice.Controls.Add(this.label7);
            this.grbInvoice.Controls.Add(this.label6);
            this.grbInvoice.Controls.Add(this.dtpEndCheckout);
            this.grbInvoice.Controls.Add(this.dtpStartCheckout);
            this.grbInvoice.Controls.Add(this.btnExportInvoice);
            this.grbInvoice.Controls.Add(this.btnCheckout);
            this.grbInvoice.Font = new System.Drawing.Font("Cambria", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbInvoice.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.grbInvoice.Location = new System.Drawing.Point(768, 394);
            this.grbInvoice.Name = "grbInvoice";
            this.grbInvoice.Size = new System.Drawing.Size(385, 264);
            this.grbInvoice.TabIndex = 35;
            this.grbInvoice.TabStop = false;
            this.grbInvoice.Text = "XUẤT HÓA ĐƠN";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(21, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 19);
            this.label7.TabIndex = 32;
            this.label7.Text = "Đến ngày:";
            // 
            // dtpEndCheckout
            // 
            this.dtpEndCheckout.CalendarMonthBackground = System.Drawing.Color.SteelBlue;
            this.dtpEndCheckout.CalendarTitleBackColor = System.Drawing.SystemColors.ControlText;
            this.dtpEndCheckout.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dtpEndCheckout.CustomFormat = "dd-MM-yyyy";
            this.dtpEndCheckout.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpEndCheckout.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndCheckout.Location = new System.Drawing.Point(144, 69);
            this.dtpEndCheckout.Name = "dtpEndCheckout";
            this.dtpEndCheckout.Size = new System.Drawing.Size(217, 26);
            this.dtpEndCheckout.TabIndex = 1;
            // 
            // frmData
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(1169, 696);
            this.ControlBox = false;
            this.Controls.Add(this.grbInvoice);
            this.Controls.Add(this.grbSearch);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvDataTable);
            this.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "THỐNG KÊ DỮ LIỆU";
            this.Load += new System.EventHandler(this.frmData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTable)).EndInit();
            this.grbSearch.ResumeLayout(false);
            this.grbSearch.PerformLayout();
            this.grbInvoice.ResumeLayout(false);
            this.grbInvoice.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvDataTable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ComboBox cBoxMeterID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnExportInvoice;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cBoxViewDataBy;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dtpStartCheckout;
        private System.Windows.Forms.Button btnCheckout;
        private System.Windows.Forms.GroupBox grbSearch;
        private System.Windows.Forms.GroupBox grbInvoice;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dtpEndCheckout;
        private System.Windows.Forms.Button btnExportData;
    }
}
