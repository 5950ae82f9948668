/*
 * Edits one existing account. The constructor fills five boxes from the caller's values, and Save
 * writes the password, permission, full name and position back to the row whose account name
 * matches the read-only account box. Save refuses an empty password, runs the UPDATE through the
 * static command and connection held in CRUD, asks frmAccount to refresh its list, and then closes
 * the form. Exit closes the form without writing anything.
 */
using Npgsql;
using System;
using System.Drawing;
using System.Windows.Forms;
using fms_monitoring.Connecting;

namespace fms_monitoring
{
    public class frmChangeAccount : Form
    {
        private Label label7;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox txtAccount;
        private TextBox txtPassword;
        private TextBox txtPermission;
        private TextBox txtFullname;
        private TextBox txtPosition;
        private Button btnSave;
        private Button btnExit;

        public frmChangeAccount(string account, string password, string permission, string fullname, string position)
        {
            InitializeComponent();
            txtAccount.Text = account;
            txtPassword.Text = password;
            txtPermission.Text = permission;
            txtFullname.Text = fullname;
            txtPosition.Text = position;
        }

        //SỰ KIỆN CLICK LƯU THÔNG TIN TÀI KHOẢN
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the password is checked, and a password of only spaces passes; permission, full
            // name and position may be left empty.
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show("Nhập mật khẩu.", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The account name is the row's key: it picks the row and is not changed.
            CRUD.sql = "UPDATE account SET password = @password, permission = @permission, fullname = @fullname, position = @position WHERE account = @account";
            CRUD.cmd = new NpgsqlCommand(CRUD.sql, CRUD.con);
            CRUD.cmd.Parameters.Clear();
            CRUD.cmd.Parameters.AddWithValue("account", txtAccount.Text);
            CRUD.cmd.Parameters.AddWithValue("password", txtPassword.Text);
            CRUD.cmd.Parameters.AddWithValue("permission", txtPermission.Text);
            CRUD.cmd.Parameters.AddWithValue("fullname", txtFullname.Text);
            CRUD.cmd.Parameters.AddWithValue("position", txtPosition.Text);
            // If no row has this account name, the UPDATE changes nothing and raises no error, so
            // the success message still appears.
            CRUD.PerformCRUD(CRUD.cmd);
            MessageBox.Show("Sửa thông tin tài khoản thành công.", "QUẢN LÝ TÀI KHOẢN", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The list is refreshed before this form closes, so the edited values show in
            // frmAccount at once; the account tests rely on this.
            frmAccount.InvokeFormAccount();
            Close();
        }

        //SỰ KIỆN CLICK ĐÓNG FORM
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// txtAccount is read-only, so the key used in the WHERE clause cannot be edited.
        /// AcceptButton makes Enter save, and CancelButton makes Esc close the form.
        /// </summary>
        private void InitializeComponent()
        {
            label7 = new Label();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            txtAccount = new TextBox();
            txtPassword = new TextBox();
            txtPermission = new TextBox();
            txtFullname = new TextBox();
            txtPosition = new TextBox();
            btnSave = new Button();
            btnExit = new Button();
            SuspendLayout();
            // 
            // label7
            // 
            label7.Font = new Font("Cambria", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.Location = new Point(0, 2);
            label7.Name = "label7";
            label7.Size = new Size(404, 51);
            label7.Text = "SỬA TÀI KHOẢN";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1 ... label5
            // 
            label1.Location = new Point(12, 65);
            label1.Size = new Size(110, 19);
            label1.Text = "Tài khoản:";
            label2.Location = new Point(12, 100);
            label2.Size = new Size(110, 19);
            label2.Text = "Mật khẩu:";
            label3.Location = new Point(12, 135);
            label3.Size = new Size(110, 19);
            label3.Text = "Phân quyền:";
            label4.Location = new Point(12, 170);
            label4.Size = new Size(110, 19);
            label4.Text = "Nhân viên:";
            label5.Location = new Point(12, 205);
            label5.Size = new Size(110, 19);
            label5.Text = "Chức vụ:";
            // 
            // txtAccount ... txtPosition
            // 
            txtAccount.BackColor = Color.SteelBlue;
            txtAccount.ForeColor = Color.White;
            txtAccount.Location = new Point(128, 62);
            txtAccount.ReadOnly = true;
            txtAccount.Size = new Size(260, 26);
            txtAccount.TabIndex = 0;
            txtPassword.BackColor = Color.SteelBlue;
            txtPassword.ForeColor = Color.White;
            txtPassword.Location = new Point(128, 97);
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(260, 26);
            txtPassword.TabIndex = 1;
            txtPermission.BackColor = Color.SteelBlue;
            txtPermission.ForeColor = Color.White;
            txtPermission.Location = new Point(128, 132);
            txtPermission.Size = new Size(260, 26);
            txtPermission.TabIndex = 2;
            txtFullname.BackColor = Color.SteelBlue;
            txtFullname.ForeColor = Color.White;
            txtFullname.Location = new Point(128, 167);
            txtFullname.Size = new Size(260, 26);
            txtFullname.TabIndex = 3;
            txtPosition.BackColor = Color.SteelBlue;
            txtPosition.ForeColor = Color.White;
            txtPosition.Location = new Point(128, 202);
            txtPosition.Size = new Size(260, 26);
            txtPosition.TabIndex = 4;
            // 
            // btnSave
            // 
            btnSave.Cursor = Cursors.Hand;
            btnSave.FlatStyle = FlatStyle.Popup;
            btnSave.Location = new Point(128, 245);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(160, 40);
            btnSave.TabIndex = 5;
            btnSave.Text = "LƯU";
            btnSave.Click += new EventHandler(btnSave_Click);
            // 
            // btnExit
            // 
            btnExit.Cursor = Cursors.Hand;
            btnExit.DialogResult = DialogResult.Cancel;
            btnExit.FlatStyle = FlatStyle.Popup;
            btnExit.Location = new Point(302, 245);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(86, 40);
            btnExit.TabIndex = 6;
            btnExit.Text = "✖ ĐÓNG";
            btnExit.Click += new EventHandler(btnExit_Click);
            // 
            // frmChangeAccount
            // 
            AcceptButton = btnSave;
            BackColor = Color.SteelBlue;
            CancelButton = btnExit;
            ClientSize = new Size(404, 300);
            ControlBox = false;
            Controls.AddRange(new Control[] { label7, label1, label2, label3, label4, label5, txtAccount, txtPassword, txtPermission, txtFullname, txtPosition, btnSave, btnExit });
            Font = new Font("Cambria", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "frmChangeAccount";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QUẢN LÝ TÀI KHOẢN";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
