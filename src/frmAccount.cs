/*
 * Windows Forms screen that lists rows of the account table in a grid, filters them by a keyword,
 * and deletes the clicked account; registering and editing open other forms. All database work
 * goes through the shared static CRUD.sql and CRUD.cmd, so each method builds a fresh command and
 * fills its parameters right before calling CRUD.PerformCRUD. A click on a grid row stores that
 * row's account name in the account field, which deletion requires and ResetAll clears. A static
 * reference to the latest instance lets other forms call InvokeFormAccount to refresh the grid.
 */
using Npgsql;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fms_monitoring.Connecting;

namespace fms_monitoring
{
    public class frmAccount : Form
    {
        /// <summary>
        /// Set in the constructor to the most recently created instance; InvokeFormAccount
        /// dereferences it, so that method must be called only after a frmAccount has been
        /// constructed.
        /// </summary>
        private static frmAccount invokeFormAccount;
        private Button btnExit;
        private Button btnDelete;
        private Button btnUpdate;
        private Button btnRegistry;
        private Button btnSearch;
        private TextBox txtSearch;
        private Label label4;
        private ErrorProvider errorAccount;
        public Label lblResult;
        private DataGridView dgvDataTable;
        private Label label7;
        /// <summary>
        /// Account name of the last clicked grid row; empty means nothing is selected, and
        /// btnDelete_Click refuses to delete in that state.
        /// </summary>
        private string account = "";
        private IContainer components = null;

        public frmAccount()
        {
            InitializeComponent();
            ResetAll();
            invokeFormAccount = this;
        }

        //HÀM TẢI LẠI DỮ LIỆU TỪ FORM KHÁC
        public static void InvokeFormAccount()
        {
            // The empty keyword becomes the pattern "%%", which matches every row, so this reloads
            // the full list on the latest instance only.
            invokeFormAccount.LoadData("");
        }

        //SỰ KIỆN FORM LOAD
        private void frmAccount_Load(object sender, EventArgs e)
        {
            LoadData("");
        }

        //HIỂN THỊ DỮ LIỆU TÀI KHOẢN
        private void LoadData(string keyword)
        {
            // CONCAT joins the three columns with no separator, so a match can span fields:
            // account "ab" with permission "cd" gives "abcd", which the keyword "bc" (pattern
            // "%bc%") matches.
            CRUD.sql = "SELECT account, password, permission, fullname, position FROM account WHERE CONCAT(account, permission, fullname) LIKE @keyword::varchar";
            string param = string.Format("%{0}%", keyword);
            CRUD.cmd = new NpgsqlCommand(CRUD.sql, CRUD.con);
            CRUD.cmd.Parameters.Clear();
            CRUD.cmd.Parameters.AddWithValue("keyword", param);

            DataTable dt = CRUD.PerformCRUD(CRUD.cmd);
            dgvDataTable.ReadOnly = true;
            dgvDataTable.AutoGenerateColumns = true;
            dgvDataTable.MultiSelect = false;
            dgvDataTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvDataTable.DataSource = dt;
            dgvDataTable.DefaultCellStyle.BackColor = Color.SteelBlue;
            dgvDataTable.ForeColor = Color.White;
            // Columns are addressed by position, so these headers and widths follow the SELECT
            // column order; reordering the query relabels the grid.
            dgvDataTable.Columns[0].HeaderText = "TÀI KHOẢN";
            dgvDataTable.Columns[1].HeaderText = "MẬT KHẨU";
            dgvDataTable.Columns[2].HeaderText = "PHÂN QUYỀN";
            dgvDataTable.Columns[3].HeaderText = "NHÂN VIÊN";
            dgvDataTable.Columns[4].HeaderText = "CHỨC VỤ";
            dgvDataTable.Columns[0].Width = 140;
            dgvDataTable.Columns[1].Width = 130;
            // The password column is hidden but stays in the grid, because AddParameters and
            // btnUpdate_Click read cell 1 from the current row.
            dgvDataTable.Columns[1].Visible = false;
            dgvDataTable.Columns[2].Width = 168;
            dgvDataTable.Columns[3].Width = 160;
            dgvDataTable.Columns[4].Width = 160;
            // AllowUserToAddRows is false, so Rows.Count equals the number of returned rows with
            // no blank new-row line.
            lblResult.Text = "Kết quả: " + dgvDataTable.Rows.Count;
        }

        //RESET CÁC UTILITIES
        void ResetAll()
        {
            account = "";
            btnUpdate.Text = "        Sửa";
            btnDelete.Text = "        Xóa";
            txtSearch.Clear();
            if (txtSearch.CanSelect)
            {
                txtSearch.Select();
            }
        }

        //HÀM THỰC THI CÂU LỆNH SQL
        private void Excute(string mySQL, string param)
        {
            // The result table from PerformCRUD is ignored here; callers reload the grid
            // themselves after a change.
            CRUD.cmd = new NpgsqlCommand(mySQL, CRUD.con);
            AddParameters(param);
            CRUD.PerformCRUD(CRUD.cmd);
        }

        //HÀM CUNG CẤP THAM SỐ ĐẦU VÀO
        private void AddParameters(string param)
        {
            CRUD.cmd.Parameters.Clear();
            // All five values come from the current row, so the grid must have a current row
            // before this runs. For an update or a delete, the account is the clicked one.
            CRUD.cmd.Parameters.AddWithValue("account", dgvDataTable.CurrentRow.Cells[0].Value);
            CRUD.cmd.Parameters.AddWithValue("password", dgvDataTable.CurrentRow.Cells[1].Value);
            CRUD.cmd.Parameters.AddWithValue("permission", dgvDataTable.CurrentRow.Cells[2].Value);
            CRUD.cmd.Parameters.AddWithValue("fullname", dgvDataTable.CurrentRow.Cells[3].Value);
            CRUD.cmd.Parameters.AddWithValue("position", dgvDataTable.CurrentRow.Cells[4].Value);
            // For an update the stored account always replaces the row value; for a delete only
            // when one was clicked, and btnDelete_Click already returns when account is empty, so
            // deletes always target the clicked account.
            if (param == "Update" || (param == "Delete" && !string.IsNullOrEmpty(account)))
            {
                CRUD.cmd.Parameters["account"].Value = account;
            }
        }

        //SỰ KIỆN CLICK VÀO TRÊN CÁC DÒNG
        private void dgvDataTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a click on the column header, which must not change the
            // selection.
            if (e.RowIndex != -1)
            {
                account = Convert.ToString(dgvDataTable.CurrentRow.Cells[0].Value);
                btnUpdate.Text = "     Sửa (" + account + ")";
                btnDelete.Text = "     Xóa (" + account + ")";
            }
        }

        //SỰ KIỆN CLICK ĐĂNG KÝ TÀI KHOẢN
        private void btnRegistry_Click(object sender, EventArgs e)
        {
            frmRegistry frm = new frmRegistry();
            frm.Show();
        }

        //SỰ KIỆN CLICK CẬP NHẬT TÀI KHOẢN
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The empty-grid check comes first because CurrentRow has no row to read when the grid
            // is empty.
            if (dgvDataTable.Rows.Count == 0)
            {
                MessageBox.Show("Chọn tài khoản muốn sửa thông tin.", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                frmChangeAccount frm = new frmChangeAccount(
                    dgvDataTable.CurrentRow.Cells[0].Value.ToString(),
                    dgvDataTable.CurrentRow.Cells[1].Value.ToString(),
                    dgvDataTable.CurrentRow.Cells[2].Value.ToString(),
                    dgvDataTable.CurrentRow.Cells[3].Value.ToString(),
                    dgvDataTable.CurrentRow.Cells[4].Value.ToString()
                );
                frm.Show();
            }
        }

        //SỰ KIỆN CLICK XÓA TÀI KHOẢN
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // An empty grid returns silently, unlike the update path, which warns.
            if (dgvDataTable.Rows.Count == 0)
            {
                return;
            }
            else if (string.IsNullOrEmpty(account))
            {
                MessageBox.Show("Chọn tài khoản muốn xóa.", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (MessageBox.Show("Xác nhận xóa tài khoản ?", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                CRUD.sql = "DELETE FROM account WHERE account = @account::varchar";
                Excute(CRUD.sql, "Delete");
                MessageBox.Show("Xóa tài khoản thành công.", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloading and then calling ResetAll clears the stored account, so a second
                // delete needs a new row click.
                LoadData("");
                ResetAll();
            }
        }

        //SỰ KIỆN CLICK TÌM KIẾM
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                LoadData("");
            }
            else
            {
                LoadData(txtSearch.Text.Trim());
            }
            lblResult.Text = "Kết quả: " + dgvDataTable.Rows.Count;
            // ResetAll runs after the search because the new result set may no longer contain the
            // previously clicked account, and it also empties the search box.
            ResetAll();
        }

        //SỰ KIỆN CLICK ĐÓNG FORM
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //SỰ KIỆN VÀO Ô TÌM KIẾM
        private void txtSearch_Enter(object sender, EventArgs e)
        {
            // Focus colours are the inverse of the resting SteelBlue-on-white set in
            // txtSearch_Leave and in the designer.
            txtSearch.BackColor = Color.Azure;
            txtSearch.ForeColor = Color.SteelBlue;
        }

        //SỰ KIỆN RỜI Ô TÌM KIẾM
        private void txtSearch_Leave(object sender, EventArgs e)
        {
            txtSearch.BackColor = Color.SteelBlue;
            txtSearch.ForeColor = Color.White;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, AcceptButton makes Enter trigger btnSearch_Click and CancelButton makes
        /// Esc trigger btnExit_Click. With ControlBox false, btnExit is the only on-form way to
        /// close.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAccount));
            btnExit = new Button();
            dgvDataTable = new DataGridView();
            btnDelete = new Button();
            btnUpdate = new Button();
            btnRegistry = new Button();
            btnSearch = new Button();
            txtSearch = new TextBox();
            label4 = new Label();
            lblResult = new Label();
            errorAccount = new ErrorProvider(components);
            label7 = new Label();
            ((ISupportInitialize)dgvDataTable).BeginInit();
            ((ISupportInitialize)errorAccount).BeginInit();
            SuspendLayout();
            // 
            // btnExit
            // 
            btnExit.Cursor = Cursors.Hand;
            btnExit.DialogResult = DialogResult.Cancel;
            btnExit.FlatStyle = FlatStyle.Popup;
            btnExit.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnExit.ForeColor = Color.White;
            btnExit.Location = new Point(686, 540);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(86, 30);
            btnExit.TabIndex = 10;
            btnExit.Text = "✖ ĐÓNG";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new EventHandler(btnExit_Click);
            // 
            // dgvDataTable
            // 
            dgvDataTable.AllowUserToAddRows = false;
            dgvDataTable.AllowUserToDeleteRows = false;
            dgvDataTable.AllowUserToResizeColumns = false;
            dgvDataTable.AllowUserToResizeRows = false;
            dgvDataTable.BackgroundColor = Color.SteelBlue;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            dgvDataTable.ColumnHeadersDefaultCellStyle = headerCellStyle;
            dgvDataTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            dgvDataTable.DefaultCellStyle = defaultCellStyle;
            dgvDataTable.GridColor = Color.White;
            dgvDataTable.Location = new Point(11, 161);
            dgvDataTable.Name = "dgvDataTable";
            dgvDataTable.ReadOnly = true;
            rowHeaderCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderCellStyle.BackColor = SystemColors.Control;
            rowHeaderCellStyle.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeaderCellStyle.ForeColor = SystemColors.WindowText;
            rowHeaderCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderCellStyle.WrapMode = DataGridViewTriState.True;
            dgvDataTable.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
            dgvDataTable.RowHeadersVisible = false;
            dgvDataTable.Size = new Size(761, 370);
            dgvDataTable.TabIndex = 26;
            dgvDataTable.CellClick += new DataGridViewCellEventHandler(dgvDataTable_CellClick);
            // 
            // btnDelete
            // 
            btnDelete.Cursor = Cursors.Hand;
            btnDelete.FlatStyle = FlatStyle.Popup;
            btnDelete.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnDelete.ForeColor = Color.White;
            btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
            btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
            btnDelete.Location = new Point(399, 98);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(180, 50);
            btnDelete.TabIndex = 9;
            btnDelete.Text = "        Xóa";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // 
            // btnUpdate
            // 
            btnUpdate.Cursor = Cursors.Hand;
            btnUpdate.FlatStyle = FlatStyle.Popup;
            btnUpdate.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnUpdate.ForeColor = Color.White;
            btnUpdate.Image = (Image)resources.GetObject("btnUpdate.Image");
            btnUpdate.ImageAlign = ContentAlignment.MiddleLeft;
            btnUpdate.Location = new Point(205, 98);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(180, 50);
            btnUpdate.TabIndex = 8;
            btnUpdate.Text = "        Sửa";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new EventHandler(btnUpdate_Click);
            // 
            // btnRegistry
            // 
            btnRegistry.Cursor = Cursors.Hand;
            btnRegistry.FlatStyle = FlatStyle.Popup;
            btnRegistry.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnRegistry.ForeColor = Color.White;
            btnRegistry.Image = (Image)resources.GetObject("btnRegistry.Image");
            btnRegistry.ImageAlign = ContentAlignment.MiddleLeft;
            btnRegistry.Location = new Point(11, 98);
            btnRegistry.Name = "btnRegistry";
            btnRegistry.Size = new Size(180, 50);
            btnRegistry.TabIndex = 7;
            btnRegistry.Text = "           Đăng ký";
            btnRegistry.UseVisualStyleBackColor = true;
            btnRegistry.Click += new EventHandler(btnRegistry_Click);
            // 
            // btnSearch
            // 
            btnSearch.Cursor = Cursors.Hand;
            btnSearch.FlatStyle = FlatStyle.Popup;
            btnSearch.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSearch.ForeColor = Color.White;
            btnSearch.Image = (Image)resources.GetObject("btnSearch.Image");
            btnSearch.ImageAlign = ContentAlignment.MiddleLeft;
            btnSearch.Location = new Point(592, 98);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(180, 50);
            btnSearch.TabIndex = 6;
            btnSearch.Text = "           Tìm kiếm";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // 
            // txtSearch
            // 
            txtSearch.BackColor = Color.SteelBlue;
            txtSearch.Font = new Font("Cambria", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtSearch.ForeColor = Color.White;
            txtSearch.Location = new Point(492, 57);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(280, 30);
            txtSearch.TabIndex = 0;
            txtSearch.Enter += new EventHandler(txtSearch_Enter);
            txtSearch.Leave += new EventHandler(txtSearch_Leave);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Cambria", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.White;
            label4.Location = new Point(396, 60);
            label4.Name = "label4";
            label4.Size = new Size(90, 22);
            label4.TabIndex = 11;
            label4.Text = "Tìm kiếm:";
            // 
            // lblResult
            // 
            lblResult.AutoSize = true;
            lblResult.Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblResult.ForeColor = Color.White;
            lblResult.Location = new Point(7, 546);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(79, 19);
            lblResult.TabIndex = 30;
            lblResult.Text = "Kết quả: 0";
            // 
            // errorAccount
            // 
            errorAccount.ContainerControl = this;
            // 
            // label7
            // 
            label7.Font = new Font("Cambria", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.White;
            label7.Location = new Point(0, 2);
            label7.Name = "label7";
            label7.Size = new Size(784, 51);
            label7.TabIndex = 0;
            label7.Text = "QUẢN LÝ TÀI KHOẢN";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmAccount
            // 
            AcceptButton = btnSearch;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.SteelBlue;
            CancelButton = btnExit;
            ClientSize = new Size(784, 578);
            ControlBox = false;
            Controls.Add(label7);
            Controls.Add(lblResult);
            Controls.Add(btnExit);
            Controls.Add(dgvDataTable);
            Controls.Add(btnDelete);
            Controls.Add(btnUpdate);
            Controls.Add(btnRegistry);
            Controls.Add(btnSearch);
            Controls.Add(txtSearch);
            Controls.Add(label4);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "frmAccount";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QUẢN LÝ TÀI KHOẢN";
            Load += new EventHandler(frmAccount_Load);
            ((ISupportInitialize)dgvDataTable).EndInit();
            ((ISupportInitialize)errorAccount).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
