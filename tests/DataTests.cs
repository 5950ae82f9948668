/*
 * Tests the data form on three devices and the readings of meter DH-A. The volume key holds
 * cumulative volume and the flow key holds flow, each stored in long_v or dbl_v with ts in epoch
 * milliseconds. Search and Checkout set the pickers and click, then wait until the clicked button
 * is enabled again before checking anything. The checks cover grid columns, the result label,
 * message texts, and the Excel files written by both exports.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace fms_monitoring.Tests
{
    public class DataTests : IDisposable
    {
        private readonly frmData form;

        public DataTests()
        {
            // Both tables are emptied so each test sees the same data. Device ids are random
            // uuids, so the readings find DH-A's id through a subquery.
            Ui.Sql("TRUNCATE device, ts_kv");
            Ui.Sql("INSERT INTO device VALUES (gen_random_uuid(), 'DH-B', 'meter-yenbinh'), (gen_random_uuid(), 'DH-A', 'meter-yenbinh'), (gen_random_uuid(), 'GW-1', 'gateway')");
            // Cumulative volumes of meter DH-A; one flow and one volume are stored as integers (long_v), as ThingsBoard does.
            Ui.Sql("INSERT INTO ts_kv (entity_id, key, ts, long_v, dbl_v) SELECT (SELECT id FROM device WHERE name = 'DH-A'), r.key, EXTRACT(EPOCH FROM r.t::timestamptz) * 1000, r.l, r.d FROM (VALUES " +
                "('volume', '2025-11-30 12:00', NULL, 990.0), ('volume', '2025-12-31 12:00', NULL, 1000.0), ('volume', '2026-01-05 12:00', NULL, 1010.0), ('volume', '2026-10-31 12:00', NULL, 1300.0), " +
                "('volume', '2026-11-01 12:00', NULL, 1310.0), ('flow', '2026-11-01 12:00', NULL, 1.5), ('volume', '2026-11-02 10:00', NULL, 1320.0), ('flow', '2026-11-02 10:00', 2, NULL), " +
                "('volume', '2026-11-02 12:00', NULL, 1325.0), ('volume', '2026-11-03 12:00', NULL, 1340.0), ('flow', '2026-11-03 12:00', NULL, 1.0), ('volume', '2026-12-05 12:00', 1400, NULL)) AS r(key, t, l, d)");
            form = Ui.Open(new frmData());
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void Search(string view, DateTime start, DateTime end)
        {
            Ui.Get<ComboBox>(form, "cBoxViewDataBy").SelectedItem = view;
            Ui.Get<DateTimePicker>(form, "dtpStart").Value = start;
            Ui.Get<DateTimePicker>(form, "dtpEnd").Value = end;
            Ui.Click(form, "btnSearch");
            Ui.PumpUntil(() => Ui.Get<Button>(form, "btnSearch").Enabled);
        }

        private void Checkout(DateTime start, DateTime end)
        {
            Ui.Get<DateTimePicker>(form, "dtpStartCheckout").Value = start;
            Ui.Get<DateTimePicker>(form, "dtpEndCheckout").Value = end;
            Ui.Click(form, "btnCheckout");
            Ui.PumpUntil(() => Ui.Get<Button>(form, "btnCheckout").Enabled);
        }

        [Fact]
        public void MeterListHoldsOnlyMetersSortedAndExitCloses()
        {
            ComboBox meters = Ui.Get<ComboBox>(form, "cBoxMeterID");
            // DH-A is listed before DH-B though it was inserted after it. GW-1, which has gateway
            // in place of meter-yenbinh, is left out.
            Assert.Equal(new[] { "DH-A", "DH-B" }, meters.Items.Cast<object>().Select(meters.GetItemText));

            Ui.Click(form, "btnExit");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void DetailSearchListsReadingsNewestFirst()
        {
            Search("Chi tiết", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3, 23, 59, 0));

            // Readings are listed newest first: 1340 (11-03), then 1325 and 1320 (11-02), then
            // 1310 (11-01). The 23:59 end takes in 11-03 12:00.
            Assert.Equal(new[] { "1340", "1325", "1320", "1310" }, Ui.Column(form, 3));
            // Flow is matched by timestamp, so 11-02 12:00 has an empty cell. The long 2 shows as
            // "2" and the double 1.0 shows as "1".
            Assert.Equal(new[] { "1", "", "2", "1.5" }, Ui.Column(form, 2));
            Assert.All(Ui.Column(form, 1), name => Assert.Equal("DH-A", name));
            Assert.Equal("Kết quả: 4", Ui.Get<Label>(form, "lblResult").Text);
        }

        [Fact]
        public void DayViewGivesEachDaysConsumption()
        {
            // The oldest day is measured against the last reading of October.
            Search("Ngày", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3));
            // Each day is its last reading minus the previous day's last, newest first:
            // 1340-1325=15, 1325-1310=15, and 1310-1300=10 against October 31.
            Assert.Equal(new[] { "15", "15", "10" }, Ui.Column(form, 3));

            // January steps back to December of the year before.
            Search("Ngày", new DateTime(2026, 1, 1), new DateTime(2026, 1, 31));
            // Only 01-05 has readings, and 1010-1000 gives 10; days without readings give no row.
            Assert.Equal(new[] { "10" }, Ui.Column(form, 3));

            // A range across the year end keeps the days of both years.
            Search("Ngày", new DateTime(2025, 12, 1), new DateTime(2026, 1, 31));
            // 12-31 gives 1000-990=10 against November 30, and 01-05 gives 1010-1000=10.
            Assert.Equal(new[] { "10", "10" }, Ui.Column(form, 3));
        }

        [Fact]
        public void MonthViewGivesEachMonthsConsumptionOrSaysThereIsNoMonthBefore()
        {
            Search("Tháng", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));
            // Each month is measured against the latest reading before it, newest first. December
            // gives 1400-1340=60 and November 1340-1300=40. October gives 1300-1010=290, measured
            // from January since no month between has readings. January gives 1010-1000=10.
            Assert.Equal(new[] { "60", "40", "290", "10" }, Ui.Column(form, 3));
            Assert.Equal("Kết quả: 4", Ui.Get<Label>(form, "lblResult").Text);

            using (Answer answer = new Answer())
            {
                Search("Tháng", new DateTime(2025, 1, 1), new DateTime(2025, 12, 31));
                // November 2025 has nothing before it, so the whole result is refused and no row
                // is shown, not even December's.
                Assert.Equal(new[] { "Không có dữ liệu tháng trước." }, answer.Texts);
                Assert.Empty(Ui.Column(form, 3));
            }
        }

        [Fact]
        public void CheckoutGivesStartEndAndConsumptionOrWarns()
        {
            Checkout(new DateTime(2026, 11, 1), new DateTime(2026, 11, 3));
            Assert.Equal(new[] { "Số đọc đầu", "Số đọc cuối", "Tổng thể tích tiêu thụ" }, Ui.Column(form, 2));
            // The start and end are the first and last readings in the range, and 1340-1310 gives
            // 30. The end date covers its whole day, as 11-03 12:00 is counted.
            Assert.Equal(new[] { "1310", "1340", "30" }, Ui.Column(form, 3));
            Checkout(new DateTime(2025, 12, 31), new DateTime(2026, 1, 5));
            Assert.Equal(new[] { "1000", "1010", "10" }, Ui.Column(form, 3));

            using (Answer answer = new Answer())
            {
                Checkout(new DateTime(2026, 11, 5), new DateTime(2026, 11, 3));
                // A start after the end finds no readings. The test also waits for the warning
                // itself, not only for the button.
                Ui.PumpUntil(() => answer.Texts.Count == 1);
                Assert.Equal("Không có dữ liệu. Chọn lại mốc thời gian.", answer.Texts[0]);
            }
        }

        [Fact]
        public void DataExportWritesTheGrid()
        {
            Search("Chi tiết", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3, 23, 59, 0));
            // The file is read back below through a stream with ClosedXML, despite the .xls
            // extension.
            string path = Path.GetTempFileName() + ".xls";
            using (Answer answer = new Answer())
            {
                // A dialog already holding the file name is passed in. The question comes before
                // the write and the success message after it.
                Ui.Call(form, "ThreadQuestionExportData", new SaveFileDialog { FileName = path });
                Assert.Equal(new[] { "Xuất dữ liệu ra file Excel?", "Xuất dữ liệu Excel thành công." }, answer.Texts);
            }

            DataGridView grid = Ui.Grid(form);
            using (FileStream file = File.OpenRead(path))
            using (XLWorkbook book = new XLWorkbook(file))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                for (int j = 0; j < grid.Columns.Count; j++)
                {
                    // Headers sit in sheet row 1; grid row i goes to row i+2, and column j goes to
                    // column j+1.
                    Assert.Equal(grid.Columns[j].HeaderText, sheet.Cell(1, j + 1).GetString());
                    for (int i = 0; i < grid.Rows.Count; i++)
                    {
                        Assert.Equal(grid.Rows[i].Cells[j].Value.ToString(), sheet.Cell(i + 2, j + 1).Value.ToString());
                    }
                }
                // The row after the last data row must be empty.
                Assert.True(sheet.Cell(grid.Rows.Count + 2, 1).IsEmpty());
            }
        }

        [Fact]
        public void InvoiceExportWritesTheCheckout()
        {
            Checkout(new DateTime(2026, 11, 1), new DateTime(2026, 11, 3));
            string path = Path.GetTempFileName() + ".xls";
            using (new Answer())
            {
                Ui.Call(form, "ThreadQuestionExportInvoice", new SaveFileDialog { FileName = path });
            }

            using (FileStream file = File.OpenRead(path))
            using (XLWorkbook book = new XLWorkbook(file))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // Invoice layout: the title is in A1 and the meter in B2. The start and end dates
                // are in B3 and B4, read back as dates. The header is in D6, and the start, end
                // and consumption values are in D7 to D9.
                Assert.Equal("HÓA ĐƠN SỬ DỤNG NƯỚC", sheet.Cell(1, 1).GetString());
                Assert.Equal("DH-A", sheet.Cell(2, 2).GetString());
                Assert.Equal(new DateTime(2026, 11, 1), sheet.Cell(3, 2).GetDateTime());
                Assert.Equal(new DateTime(2026, 11, 3), sheet.Cell(4, 2).GetDateTime());
                Assert.Equal("GIÁ TRỊ (m³)", sheet.Cell(6, 4).GetString());
                Assert.Equal(new[] { "1310", "1340", "30" }, Enumerable.Range(7, 3).Select(r => sheet.Cell(r, 4).GetString()));
            }
        }

        [Fact]
        public void ExportWritesNothingOnNoOrAnEmptyGridOrACancelledDialog()
        {
            string path = Path.GetTempFileName() + ".xls";
            using (Answer answer = new Answer())
            {
                Ui.Call(form, "ThreadQuestionExportData", new SaveFileDialog { FileName = path });
                // Before any search the grid is empty, so the export reports that after the
                // question.
                Assert.Equal(new[] { "Xuất dữ liệu ra file Excel?", "Không có dữ liệu để xuất." }, answer.Texts);
            }
            Search("Chi tiết", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3, 23, 59, 0));
            using (new Answer(DialogResult.No))
            {
                Ui.Call(form, "ThreadQuestionExportInvoice", new SaveFileDialog { FileName = path });
            }
            // Answering No with a filled grid writes no file either.
            Assert.False(File.Exists(path));

            using (new Answer(DialogResult.Cancel))
            {
                // After a Cancel answer both buttons are enabled again, so the form is left
                // usable.
                Ui.Click(form, "btnExportData");
            }
            Assert.True(Ui.Get<Button>(form, "btnExportData").Enabled);
            Assert.True(Ui.Get<Button>(form, "btnSearch").Enabled);
        }
    }
}
