/*
 * Tests the account forms against the account table. Each test starts from three known accounts
 * and opens frmAccount, then works it and the registry and edit forms it opens through their
 * buttons, text boxes and grid. The checks cover the grid, the result label, the message texts and
 * the table rows. Dispose disposes every form still open, so no dialog outlives a test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace fms_monitoring.Tests
{
    public class AccountTests : IDisposable
    {
        private readonly frmAccount form;

        public AccountTests()
        {
            // TRUNCATE before the INSERT means each test sees exactly admin, user1 and user2,
            // whatever earlier tests wrote.
            Ui.Sql("TRUNCATE account");
            Ui.Sql("INSERT INTO account VALUES ('admin', '123', 'admin', 'Nguyễn Văn An', 'Quản lý'), ('user1', 'abc', 'user', 'Trần Thị Bình', 'Nhân viên'), ('user2', 'xyz', 'user', 'Lê Văn Cường', 'Kỹ thuật')");
            form = Ui.Open(new frmAccount());
        }

        public void Dispose()
        {
            // The forms are copied with ToList first because disposing a form removes it from
            // OpenForms while the loop walks it.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                open.Dispose();
            }
        }

        private void ClickRow(int row)
        {
            DataGridView grid = Ui.Grid(form);
            // The current cell is set and the cell click is raised together. The delete test shows
            // the form acts on the row last clicked, not on the current row.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            Ui.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(0, row));
        }

        private void Search(string keyword)
        {
            Ui.Get<TextBox>(form, "txtSearch").Text = keyword;
            Ui.Click(form, "btnSearch");
        }

        private static T Fill<T>(T editor, params string[] values) where T : Form
        {
            string[] boxes = { "txtAccount", "txtPassword", "txtPermission", "txtFullname", "txtPosition" };
            // Only as many boxes are filled as values are given, in the order account, password,
            // permission, full name, position. The other boxes keep their text, so a two-value
            // call relies on the form having cleared them.
            for (int i = 0; i < values.Length; i++)
            {
                Ui.Get<TextBox>(editor, boxes[i]).Text = values[i];
            }
            return editor;
        }

        private static long Count(string where, params object[] values)
        {
            // The cast to long matches the bigint that PostgreSQL returns for COUNT(*).
            return (long)Ui.Sql("SELECT COUNT(*) FROM account WHERE " + where, values);
        }

        [Fact]
        public void ListAndSearchAndExit()
        {
            Assert.Equal(new[] { "admin", "user1", "user2" }, Ui.Column(form, 0));
            Assert.Equal("Kết quả: 3", form.lblResult.Text);

            // The search matches on the full name, so "Bình" finds only user1; a search of only
            // spaces brings all three rows back.
            Search("Bình");
            Assert.Equal(new[] { "user1" }, Ui.Column(form, 0));
            Assert.Equal("Kết quả: 1", form.lblResult.Text);

            Search("   ");
            Assert.Equal("Kết quả: 3", form.lblResult.Text);

            Ui.Click(form, "btnExit");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void RegistryAddsAccountsOneAfterAnother()
        {
            Ui.Click(form, "btnRegistry");
            frmRegistry registry = Application.OpenForms.OfType<frmRegistry>().Single();
            using (Answer answer = new Answer())
            {
                // The same form is reused at once for user4, which works because a successful
                // insert clears every box.
                Ui.Click(Fill(registry, "user3", "p3", "user", "Phạm Thị Dung", "Kế toán"), "btnRegistry");
                Ui.Click(Fill(registry, "user4", "p4"), "btnRegistry");
                Assert.Equal(new[] { "Đăng ký tài khoản thành công.", "Đăng ký tài khoản thành công." }, answer.Texts);
            }

            // No action here refreshes the grid, so the two new rows come from the refresh that
            // each registration requests.
            Assert.Equal(new[] { "admin", "user1", "user2", "user3", "user4" }, Ui.Column(form, 0));
            Assert.Equal(1, Count("account = @p0 AND password = @p1 AND fullname = @p2 AND position = @p3", "user3", "p3", "Phạm Thị Dung", "Kế toán"));
            Assert.Equal(1, Count("account = @p0 AND password = @p1", "user4", "p4"));
        }

        [Fact]
        public void ChangeUpdatesTheClickedAccount()
        {
            ClickRow(1);
            Ui.Click(form, "btnUpdate");
            frmChangeAccount change = Application.OpenForms.OfType<frmChangeAccount>().Single();
            Assert.Equal("Trần Thị Bình", Ui.Get<TextBox>(change, "txtFullname").Text);
            using (new Answer())
            {
                Ui.Get<TextBox>(change, "txtPosition").Text = "Trưởng phòng";
                Ui.Click(change, "btnSave");
            }

            Assert.True(change.IsDisposed);
            Assert.Contains("Trưởng phòng", Ui.Column(form, 4));
            // Password abc is unchanged because the edit form was opened with it and wrote it
            // back.
            Assert.Equal(1, Count("account = 'user1' AND password = 'abc' AND position = 'Trưởng phòng'"));
        }

        [Fact]
        public void DeleteRemovesTheClickedAccountOnlyAfterConfirmation()
        {
            using (Answer answer = new Answer())
            {
                Ui.Click(form, "btnDelete");
                // With no row clicked, Delete only warns and asks for no confirmation.
                Assert.Equal(new[] { "Chọn tài khoản muốn xóa." }, answer.Texts);
            }
            using (new Answer(DialogResult.No))
            {
                ClickRow(2);
                Ui.Click(form, "btnDelete");
            }
            Assert.Equal(3, Ui.Grid(form).Rows.Count);

            // Moving the current row with the keyboard keeps the clicked account as the one deleted.
            Ui.Grid(form).CurrentCell = Ui.Grid(form).Rows[0].Cells[0];
            using (Answer answer = new Answer())
            {
                Ui.Click(form, "btnDelete");
                // Row 2 (user2) was the one clicked, so it is deleted even though row 0 is now
                // current.
                Assert.Equal(new[] { "Xác nhận xóa tài khoản ?", "Xóa tài khoản thành công." }, answer.Texts);
            }
            Assert.Equal(new[] { "admin", "user1" }, Ui.Column(form, 0));
            Assert.Equal(0, Count("account = 'user2'"));
        }

        [Fact]
        public void EmptyFieldsRepeatedNamesAndEmptyListsAreRefused()
        {
            Ui.Click(form, "btnRegistry");
            frmRegistry registry = Application.OpenForms.OfType<frmRegistry>().Single();
            ClickRow(0);
            Ui.Click(form, "btnUpdate");
            frmChangeAccount change = Application.OpenForms.OfType<frmChangeAccount>().Single();
            using (Answer answer = new Answer())
            {
                // Four refusals in one run: an empty password at registration, the existing name
                // admin, an empty password on edit, and Update on a grid left empty by a search
                // with no match.
                Ui.Click(Fill(registry, "user5", ""), "btnRegistry");
                Ui.Click(Fill(registry, "admin", "new", "user"), "btnRegistry");
                Ui.Click(Fill(change, "admin", ""), "btnSave");
                Search("không có");
                Ui.Click(form, "btnUpdate");
                Assert.Equal(new[] { "Nhập tài khoản và mật khẩu.", "Tài khoản đã tồn tại.", "Nhập mật khẩu.", "Chọn tài khoản muốn sửa thông tin." }, answer.Texts);
            }

            // Three rows remain and admin keeps its password and permission, so none of the
            // refused actions wrote anything.
            Assert.Equal(3, Count("true"));
            Assert.Equal(1, Count("account = 'admin' AND password = '123' AND permission = 'admin'"));
        }
    }
}
