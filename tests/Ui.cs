/*
 * Helpers that let tests act on forms through their private fields, methods and buttons, pump the
 * message loop on the test thread, read the configured PostgreSQL database and answer message
 * boxes automatically. Tests run one at a time because they share that database and the thread's
 * open forms.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fms_monitoring.Tests
{
    // Drives the forms as a user does: their own buttons and handlers, on the program's database.
    static class Ui
    {
        /// <summary>
        /// Opens a new connection for each call and binds values in order as p0, p1 and so on,
        /// which the SQL refers to by those names. It returns the first column of the first row, or
        /// null when no row comes back.
        /// </summary>
        public static object Sql(string sql, params object[] values)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["fms_monitoring"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static T Get<T>(object form, string field)
        {
            // Finds public or non-public instance fields. A missing name gives null and so a
            // NullReferenceException, and a wrong T gives an InvalidCastException.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // done is checked before each pump, so a condition that is already true returns at
                // once; otherwise the test fails after 30 seconds.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Open<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static DataGridView Grid(object form)
        {
            return Get<DataGridView>(form, "dgvDataTable");
        }

        public static string[] Column(object form, int column)
        {
            // Invariant culture keeps the text the same on every machine, so 1.5 reads "1.5"; null
            // and DBNull cells come back as empty strings.
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    // Answers every message box that opens while it lives and keeps the text of each.
    sealed class Answer : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Answer(DialogResult result = DialogResult.Yes)
        {
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because setting DialogResult closes a modal box
                // and changes OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm") && f.DialogResult == DialogResult.None).ToList())
                {
                    // A box without a msgbox_text field adds null.
                    Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.DialogResult = result;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Stops the ticks, so boxes opened after this stay open.
            timer.Dispose();
        }
    }
}
