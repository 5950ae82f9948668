/*
 * Runs the data statistics window for water meters. It lists meters from the device table and
 * queries their stored flow and volume readings for a chosen range. It can also close a start and
 * an end volume reading into one consumption row, and copy the grid into an Excel workbook. Each
 * button handler disables the other buttons, builds its SQL and hands the query to Task.Run; the
 * background work fills a DataTable through CRUD, binds it to dgvDataTable inside this.Invoke, and
 * a ContinueWith turns the buttons back on. Every query reuses the shared CRUD.sql, CRUD.cmd and
 * CRUD.con fields, replacing CRUD.cmd each time. Both exports copy whatever dgvDataTable last
 * displayed, and the invoice export also reads the checkout date pickers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fms_monitoring.Connecting;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading.Tasks;

namespace fms_monitoring
{
    public partial class frmData : Form
    {
        /// <summary>
        /// InitializeComponent creates the controls and wires the Click and Load handlers, so it
        /// must run before any member touches a control.
        /// </summary>
        public frmData()
        {
            InitializeComponent();
        }

        //Khi form data Load
        private void frmData_Load(object sender, EventArgs e)
        {
            // The meter names are bound first, so cBoxMeterID.Text already holds the first name
            // when a search or checkout reads it.
            LoadItemsComboBoxMeterID();//Load dữ liệu các mã đồng hồ
            // Index 0 is "Chi tiết", the first of the three items the designer adds. LoadData and
            // btnSearch_Click compare the selected text against these three strings, so renaming
            // an item changes which branch runs in both.
            cBoxViewDataBy.SelectedIndex = 0;
        }

        //Load các ID Device ở Server Thingsboard lên ComboboxID
        public void LoadItemsComboBoxMeterID()
        {
            // Only devices of one fixed type are listed, sorted by name. The query takes no
            // parameters.
            CRUD.sql = "SELECT name FROM device WHERE type = 'meter-yenbinh' ORDER BY name";
            CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
            CRUD.cmd.Parameters.Clear();
            DataTable dt = CRUD.PerformCRUD(CRUD.cmd);
            // Binding the DataTable makes each item a row view, and DisplayMember shows its name
            // column. That displayed text is what the handlers later pass as @deviceName.
            cBoxMeterID.DataSource = dt;
            cBoxMeterID.DisplayMember = "name";
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // btnExit is also the form's CancelButton, so pressing Escape runs this as well.
            this.Close();
        }

        //Xuất Dữ Liệu Dưới DataGridView
        private void LoadData(string sqlString, string deviceName, double maxValueLastMonth, double maxValueLastYear)
        {
            // Runs sqlString for deviceName off the UI thread and shows the rows. The two max
            // values are the baseline readings that turn cumulative volumes into per-day or
            // per-month use. The outer catch only covers starting the task, and failures inside
            // the query land in the inner catch.
            try
            {
                // These buttons are disabled again here because LoadData's continuation is what
                // re-enables them. grbInvoice is disabled only by the caller, but it is re-enabled
                // here as well.
                btnSearch.Enabled = false;
                btnExportData.Enabled = false;
                btnExportInvoice.Enabled = false;
                btnCheckout.Enabled = false;
                btnSearch.Text = "                ĐANG TÌM KIẾM DỮ LIỆU...";

                // The query runs on a thread pool thread so the window keeps repainting; every
                // control change is pushed back to the UI thread with Invoke.
                Task loadingTask = Task.Run(() => {
                    try
                    {
                        // sqlString must use @deviceName as its only parameter. The time bounds
                        // are already written into the text by btnSearch_Click.
                        CRUD.sql = sqlString;
                        CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                        CRUD.cmd.Parameters.Clear();
                        CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                        DataTable dt = CRUD.PerformCRUD(CRUD.cmd);

                        // Invoke blocks this worker until the delegate finishes on the UI thread.
                        // An exception thrown in the delegate comes back through Invoke to the
                        // catch below, and the task, and with it the continuation, ends only after
                        // the grid is bound.
                        this.Invoke((MethodInvoker)delegate// update gridview UI thread
                        {
                            dgvDataTable.ReadOnly = true;
                            dgvDataTable.AutoGenerateColumns = true;
                            dgvDataTable.MultiSelect = false;
                            dgvDataTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                            dgvDataTable.DefaultCellStyle.BackColor = Color.SteelBlue;
                            dgvDataTable.ForeColor = Color.White;
                            // AutoGenerateColumns creates one grid column per DataTable column.
                            // The code below indexes columns 0 to 3, which all three queries
                            // return in the order time, meter name, then two value columns.
                            dgvDataTable.DataSource = dt;

                            //quyết định số cột và giá trị cột
                            if (cBoxViewDataBy.SelectedItem.ToString() == "Chi tiết")
                            {
                                // Detail rows hold the time to the second, the name, the flow in
                                // column 2 (two decimals, right aligned) and the volume.
                                dgvDataTable.Columns[0].HeaderText = "THỜI GIAN";
                                dgvDataTable.Columns[1].HeaderText = "MÃ ĐỒNG HỒ";
                                dgvDataTable.Columns[2].HeaderText = "LƯU LƯỢNG (m³/h)";
                                dgvDataTable.Columns[3].HeaderText = "THỂ TÍCH (m³)";
                                dgvDataTable.Columns[0].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm:ss";
                                dgvDataTable.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                dgvDataTable.Columns[2].DefaultCellStyle.Format = "N2";
                            }
                            else if (cBoxViewDataBy.SelectedItem.ToString() == "Ngày")
                            {
                                // Day rows carry one reading per date, so only the date part of
                                // the time is shown.
                                dgvDataTable.Columns[0].HeaderText = "THỜI GIAN";
                                dgvDataTable.Columns[1].HeaderText = "MÃ ĐỒNG HỒ";
                                dgvDataTable.Columns[2].HeaderText = "DỮ LIỆU";
                                dgvDataTable.Columns[3].HeaderText = "GIÁ TRỊ";
                                dgvDataTable.Columns[0].DefaultCellStyle.Format = "dd/MM/yyyy";
                            }
                            else if (cBoxViewDataBy.SelectedItem.ToString() == "Tháng")
                            {
                                // Month rows come from DATE_TRUNC('mon'), so the month and year
                                // are enough to show.
                                dgvDataTable.Columns[0].HeaderText = "THỜI GIAN";
                                dgvDataTable.Columns[1].HeaderText = "MÃ ĐỒNG HỒ";
                                dgvDataTable.Columns[2].HeaderText = "DỮ LIỆU";
                                dgvDataTable.Columns[3].HeaderText = "GIÁ TRỊ";
                                dgvDataTable.Columns[0].DefaultCellStyle.Format = "MM/yyyy";
                            }
                            //định dạng độ rộng từng cột
                            dgvDataTable.Columns[0].Width = 165;
                            // The four widths add up to 165 + 200 + 195 + 170 = 730 pixels, which
                            // fits inside the 751-pixel grid; the grid has only a vertical scroll
                            // bar.
                            dgvDataTable.Columns[1].Width = 200;
                            dgvDataTable.Columns[2].Width = 195;
                            dgvDataTable.Columns[3].Width = 170;
                            // Column 3 holds the volume, or the use derived from it, in every view
                            // and is always shown with two decimals.
                            dgvDataTable.Columns[3].DefaultCellStyle.Format = "N2";
                            dgvDataTable.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                            //hiển thị dữ liệu theo Ngày
                            if (cBoxViewDataBy.SelectedItem.ToString() == "Ngày")
                            {
                                // Rows arrive newest first, so each day's cumulative reading minus
                                // the next row's reading (the day before) gives that day's use.
                                // Working from the top reads row i+1 before it is changed.
                                // Example: readings 130, 120, 105 with maxValueLastMonth 100
                                // become 10, 15 and 5.
                                for (int i = 0; i < dt.Rows.Count - 1; i++)
                                {
                                    dt.Rows[i][3] = Convert.ToDouble(dt.Rows[i][3].ToString()) - Convert.ToDouble(dt.Rows[i + 1][3].ToString());
                                }
                                // The oldest day has nothing below it, so it is measured against
                                // the last reading of the month before the start month. When that
                                // lookup found nothing, maxValueLastMonth is 0 and this row shows
                                // the full meter reading rather than one day's use. With no day
                                // rows there is no oldest day, and the grid stays empty.
                                if (dt.Rows.Count > 0)
                                {
                                    dt.Rows[dt.Rows.Count - 1][3] = Convert.ToDouble(dt.Rows[dt.Rows.Count - 1][3].ToString()) - maxValueLastMonth;
                                }
                            }

                            //hiển thị dữ liệu theo Tháng
                            else if (cBoxViewDataBy.SelectedItem.ToString() == "Tháng")
                            {
                                // The oldest month needs the previous year's last reading as its
                                // baseline, and 0 here (no row found, or an error) drops the view.
                                // Example: maxima 500, 420, 300 with maxValueLastYear 250 become
                                // 80, 120 and 50. If the earliest month with data is not January,
                                // that last row covers everything since the end of the year
                                // before.
                                if (maxValueLastYear > 0)
                                {
                                    for (int i = 0; i < dt.Rows.Count - 1; i++)
                                    {
                                        dt.Rows[i][3] = Convert.ToDouble(dt.Rows[i][3].ToString()) - Convert.ToDouble(dt.Rows[i + 1][3].ToString());
                                    }
                                    if (dt.Rows.Count > 0)
                                    {
                                        dt.Rows[dt.Rows.Count - 1][3] = Convert.ToDouble(dt.Rows[dt.Rows.Count - 1][3].ToString()) - maxValueLastYear;
                                    }
                                }
                                else
                                {
                                    // The raw monthly maxima bound above are cleared, so the grid
                                    // shows no reading as a month's use.
                                    dt.Clear();
                                    MessageBox.Show("Không có dữ liệu tháng trước.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    // Returning here skips the result count. The continuation
                                    // still runs and turns the buttons back on.
                                    return;
                                }
                            }
                            //hiển thị kết quả
                            lblResult.Text = "Kết quả: " + dgvDataTable.Rows.Count.ToString();
                        });
                    }
                    catch
                    {
                        // Reached when the query, the Invoke or a conversion inside it throws. The
                        // task still completes normally, so the continuation re-enables the
                        // buttons.
                        MessageBox.Show("Lỗi tìm kiếm dữ liệu.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                });

                // ContinueWith with no options runs after the task ends, whatever the outcome, on
                // a thread pool thread. That is why each control change goes through that
                // control's Invoke.
                loadingTask.ContinueWith(t =>
                {
                    btnSearch.Invoke(new Action(() => btnSearch.Enabled = true));
                    btnExportData.Invoke(new Action(() => btnExportData.Enabled = true));
                    btnExportInvoice.Invoke(new Action(() => btnExportInvoice.Enabled = true));
                    btnCheckout.Invoke(new Action(() => btnCheckout.Enabled = true));
                    btnSearch.Invoke(new Action(() => btnSearch.Text = "                TÌM KIẾM DỮ LIỆU"));
                    // grbInvoice was disabled by btnSearch_Click, not by LoadData, and is turned
                    // back on here once the search ends.
                    grbInvoice.Invoke(new Action(() => grbInvoice.Enabled = true));
                });
            }
            catch
            {
                // Only exceptions raised before the task is started reach this catch.
                MessageBox.Show("Lỗi tìm kiếm dữ liệu.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //Nhấn nút tìm kiếm dữ liệu
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // While these are off, none of the other handlers can start a query on the shared
                // CRUD command. LoadData's continuation turns all six changes below back.
                btnSearch.Enabled = false;
                btnExportData.Enabled = false;
                btnExportInvoice.Enabled = false;
                btnCheckout.Enabled = false;
                btnSearch.Text = "                ĐANG TÌM KIẾM DỮ LIỆU...";
                grbInvoice.Enabled = false;

                ////lấy giá trị đồng hồ đo ID theo tên đồng hồ đo
                string deviceName = cBoxMeterID.Text;

                ////lấy giá trị thời gian tìm kiếm
                string timeStart = dtpStart.Value.Year.ToString() + "-" + dtpStart.Value.Month.ToString() + "-" + dtpStart.Value.Day.ToString() + " " + dtpStart.Value.Hour.ToString() + ":" + dtpStart.Value.Minute.ToString() + ":" + dtpStart.Value.Second.ToString();
                // Neither bound is zero-padded: 5 March 2024 07:04:09 becomes "2024-3-5 7:4:9".
                // Only sqlDetail uses these strings, as timestamp literals for the ts range.
                string timeEnd = dtpEnd.Value.Year.ToString() + "-" + dtpEnd.Value.Month.ToString() + "-" + dtpEnd.Value.Day.ToString() + " " + dtpEnd.Value.Hour.ToString() + ":" + dtpEnd.Value.Minute.ToString() + ":" + dtpEnd.Value.Second.ToString();

                //lấy thời gian giao của từng mốc
                int monthStart = dtpStart.Value.Month;
                // The day query is bounded only by these month and year numbers, and the month
                // query only by the years. The day and time parts of dtpStart and dtpEnd therefore
                // narrow the detail view alone.
                int monthEnd = dtpEnd.Value.Month;
                int yearStart = dtpStart.Value.Year;
                int yearEnd = dtpEnd.Value.Year;

                //lấy giá trị thể tích lớn nhất ở tháng trước rồi trước đó 1 năm để so sánh
                double maxValueLastMonth = GetValueMaxLastMonth(deviceName, monthStart, yearStart);
                // Both baselines are fetched on the UI thread before LoadData starts, whichever
                // view is selected, and each is 0 when nothing is found. Only the day view uses
                // the month value, and only the month view uses the year value.
                double maxValueLastYear = GetValueMaxLastYear(deviceName, yearStart);

                //load dữ liệu mỗi lần nhấn nút tìm kiếm
                string sqlDetail = "SELECT " +
                                    "(SELECT TO_TIMESTAMP(ts/1000)), " +
                                    "(SELECT name FROM device WHERE name = @deviceName)," +
                                    "MAX(CASE WHEN key = 'flow' THEN (SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) END) AS flow, " +
                                    "MAX(CASE WHEN key = 'volume' THEN(SELECT SUM(sum) FROM(VALUES(long_v), (dbl_v)) AS clnSum(sum)) END) AS volume " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND "+
                                    "(ts BETWEEN (SELECT EXTRACT(EPOCH FROM TIMESTAMP WITH TIME ZONE '" + timeStart + "'))*1000 AND (SELECT EXTRACT(EPOCH FROM TIMESTAMP WITH TIME ZONE '" + timeEnd + "'))*1000) GROUP BY ts " +
                                "ORDER BY ts " +
                                    "DESC LIMIT 100000";
                // Day view: DISTINCT ON the date with time descending keeps the last volume
                // reading of each day. Year and month are tested together as year * 12 + month, so a
                // range from Nov 2023 to Feb 2024 keeps all four months.
                string sqlDay = "SELECT " +
                                    "DISTINCT ON((SELECT TO_TIMESTAMP(ts / 1000)) ::DATE) " +
                                    "(SELECT TO_TIMESTAMP (ts/1000)), " +
                                    "(SELECT name FROM device WHERE name = @deviceName)," +
                                    "(SELECT REPLACE(key, 'volume', 'Thể tích (m³)') AS clnType), " +
                                    "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                    "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName))"+
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) * 12 + DATE_PART('month', TO_TIMESTAMP(ts / 1000)) >= " + (yearStart * 12 + monthStart).ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) * 12 + DATE_PART('month', TO_TIMESTAMP(ts / 1000)) <= " + (yearEnd * 12 + monthEnd).ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) >= " + yearStart.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) <= " + yearEnd.ToString() + ") " +
                                "ORDER BY " +
                                    "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE " +
                                    "DESC, " +
                                    "(SELECT TO_TIMESTAMP(ts / 1000)) " +
                                    "DESC";
                // Month view: the maximum volume (long_v plus dbl_v, as in the other queries) per
                // calendar month, using only the year bounds. This works because a cumulative
                // volume's maximum is its month-end value.
                string sqlMonth = "SELECT " +
                                    "DATE_TRUNC('mon', TO_TIMESTAMP(ts/1000)) AS truncated_day, " +
                                    "(SELECT name FROM device WHERE name = @deviceName)," +
                                    "(SELECT REPLACE(key, 'volume', 'Thể tích (m³)') AS clnType), " +
                                    "MAX((SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum))) AS maxValue " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                    "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND" +
                                    "(SELECT DATE_PART('Year', TO_TIMESTAMP(ts / 1000)) >= " + yearStart.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('Year', TO_TIMESTAMP(ts / 1000)) <= " + yearEnd.ToString() + ") " +
                                "GROUP BY " +
                                    "entity_id, key, DATE_TRUNC('mon', TO_TIMESTAMP(ts / 1000)) " +
                                "ORDER BY " +
                                    "entity_id, truncated_day DESC";

                //kiểm tra combobox dữ liệu hiển thị
                if (cBoxViewDataBy.SelectedItem.ToString() == "Chi tiết")
                {
                    // The detail query groups ts_kv rows by timestamp and uses MAX(CASE ...) to
                    // put the flow and volume keys of one timestamp side by side. The VALUES sum
                    // adds long_v and dbl_v, and because SUM skips nulls it yields whichever of
                    // the two is set. It returns at most the newest 100000 timestamps, newest
                    // first.
                    LoadData(sqlDetail, deviceName, maxValueLastMonth, maxValueLastYear);
                }
                else if (cBoxViewDataBy.SelectedItem.ToString() == "Ngày")
                {
                    // LoadData's day subtraction depends on the rows being newest first, which the
                    // date-descending ORDER BY of sqlDay provides.
                    LoadData(sqlDay, deviceName, maxValueLastMonth, maxValueLastYear);
                }
                else if (cBoxViewDataBy.SelectedItem.ToString() == "Tháng")
                {
                    // Because sqlMonth is bounded by years only, a range from March to May 2024
                    // still lists every month of 2024 that has data.
                    LoadData(sqlMonth, deviceName, maxValueLastMonth, maxValueLastYear);
                }
            }
            catch
            {
                MessageBox.Show("Lỗi gửi lệnh tìm kiếm dữ liệu.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //Lấy giá trị thể tích lớn nhất tháng trước
        private double GetValueMaxLastMonth(string deviceName, int monthStart, int yearStart)
        {
            try
            {
                // Steps back one month and wraps January to December of the year before:
                // monthStart 1 with yearStart 2024 gives lastMonth 12 and lastMonthYear 2023.
                int lastMonth = monthStart - 1;
                int lastMonthYear = yearStart;
                if (lastMonth < 1)
                {
                    lastMonth = 12;
                    lastMonthYear = yearStart - 1;
                }
                // DISTINCT ON the date, ordered by date and time descending, then LIMIT 1, leaves
                // the latest reading of the last day in that month that has data. The volume is in
                // column 3.
                string sql = "SELECT " +
                                "DISTINCT ON ((SELECT TO_TIMESTAMP(ts/1000))::DATE) " +
                                "(SELECT TO_TIMESTAMP(ts/1000)), " +
                                "(SELECT name FROM device WHERE name = @deviceName)," +
                                "(SELECT REPLACE(key, 'volume', 'Thể tích (m³)') AS clnType), " +
                                "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND" +
                                    "(SELECT DATE_PART('month', TO_TIMESTAMP(ts / 1000)) = " + lastMonth.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) = " + lastMonthYear.ToString() + ") " +
                                "ORDER BY " +
                                    "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE " +
                                    "DESC, " +
                                    "(SELECT TO_TIMESTAMP(ts / 1000)) " +
                                    "DESC " +
                                "LIMIT 1";
                CRUD.sql = sql;
                CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                CRUD.cmd.Parameters.Clear();
                CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                // If the month has no reading, dt has no rows, Rows[0] throws, and the catch below
                // supplies the 0.
                DataTable dt = CRUD.PerformCRUD(CRUD.cmd);
                double valueMaxLastMonth;
                if (dt.Rows[0][3] != null)
                {
                    valueMaxLastMonth = Convert.ToDouble(dt.Rows[0][3].ToString());
                }
                else
                {
                    valueMaxLastMonth = 0;
                }
                return valueMaxLastMonth;
            }
            catch
            {
                // Any failure here, including a value that does not convert to a number, gives 0
                // instead of stopping the search.
                return 0;
            }
        }

        //Lấy giá trị thể tích lớn nhất năm trước
        private double GetValueMaxLastYear(string deviceName, int year)
        {
            try
            {
                // Same shape as the month lookup but filtered on the whole year before year, so
                // LIMIT 1 returns the last reading stored in that year. For example, year 2024
                // reads the last reading of 2023.
                string sql = "SELECT " +
                                "DISTINCT ON((SELECT TO_TIMESTAMP(ts / 1000)) ::DATE) " +
                                "(SELECT TO_TIMESTAMP(ts/1000)), " +
                                "(SELECT name FROM device WHERE name = @deviceName)," +
                                "(SELECT REPLACE(key, 'volume', 'Thể tích (m³)') AS clnType), " +
                                "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) = " + (year - 1).ToString() + ") " +
                                "ORDER BY " +
                                    "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE " +
                                    "DESC, " +
                                    "(SELECT TO_TIMESTAMP(ts / 1000)) " +
                                    "DESC " +
                                "LIMIT 1";
                CRUD.sql = sql;
                CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                CRUD.cmd.Parameters.Clear();
                CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                // As with the month lookup, an empty result throws at Rows[0] and becomes 0, which
                // makes LoadData clear the month view.
                DataTable dt = CRUD.PerformCRUD(CRUD.cmd);
                double valueMaxLastYear;
                if (dt.Rows[0][3] != null)
                {
                    valueMaxLastYear = Convert.ToDouble(dt.Rows[0][3].ToString());
                }
                else
                {
                    valueMaxLastYear = 0;
                }
                return valueMaxLastYear;
            }
            catch
            {
                return 0;
            }
        }

        //Nhấn nút Chốt số hóa đơn
        private void btnCheckout_Click(object sender, EventArgs e)
        {
            try
            {
                // btnExportData is not disabled directly. grbSearch, which holds it and btnSearch,
                // is disabled below instead, and CheckoutData's continuation re-enables the group.
                btnSearch.Enabled = false;
                btnExportInvoice.Enabled = false;
                btnCheckout.Enabled = false;
                btnCheckout.Text = "                ĐANG CHỐT SỐ...";
                grbSearch.Enabled = false;

                ////lấy giá trị đồng hồ đo ID theo tên đồng hồ đo
                string deviceName = cBoxMeterID.Text;

                //lấy giá trị thời gian tìm kiếm
                int dayStart = dtpStartCheckout.Value.Day;
                // Only the calendar date of each checkout picker is used. Their format shows no
                // time, and the lookups match on day, month and year.
                int monthStart = dtpStartCheckout.Value.Month;
                int yearStart = dtpStartCheckout.Value.Year;
                int dayEnd = dtpEndCheckout.Value.Day;
                int monthEnd = dtpEndCheckout.Value.Month;
                int yearEnd = dtpEndCheckout.Value.Year;

                //Load số đầu
                string startTime = GetStart(deviceName, dayStart, monthStart, yearStart).startTime;
                // GetStart runs its query once for the time and again for the volume, with the
                // same arguments. Both calls reach the database on the UI thread before the
                // background task starts.
                double startVolume = GetStart(deviceName, dayStart, monthStart, yearStart).startVolume;

                //Load số cuối
                string endTime = GetEnd(deviceName, dayEnd, monthEnd, yearEnd).endTime;
                // The end reading is found the same way, from the end date.
                double endVolume = GetEnd(deviceName, dayEnd, monthEnd, yearEnd).endVolume;

                // monthEnd and yearEnd bound CheckoutData's own query. The start and end readings
                // arrive already found, and a missing one arrives as an empty time and 0.
                CheckoutData(deviceName, monthEnd, yearEnd, startTime, startVolume, endTime, endVolume);
            }
            catch
            {
                MessageBox.Show("Lỗi gửi lệnh chốt số thể tích.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //Xác định chỉ số đầu được mốc
        private (string startTime, double startVolume) GetStart(string deviceName, int dayStart, int monthStart, int yearStart)
        {
            try
            {
                // DISTINCT ON the date with time descending keeps the latest reading of each day.
                // With day, month and year all fixed, at most one row remains: the last volume
                // reading on dayStart.
                string sql = "SELECT " +
                                    "DISTINCT ON((SELECT TO_TIMESTAMP(ts / 1000)) ::DATE)" +
                                    "(SELECT TO_TIMESTAMP(ts / 1000))," +
                                    "(SELECT name FROM device WHERE name = @deviceName), " +
                                    "(SELECT REPLACE(key, 'volume', 'Thể tích') AS clnType), " +
                                    "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                    "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND" +
                                    "(SELECT DATE_PART('day', TO_TIMESTAMP(ts / 1000)) = " + dayStart.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('month', TO_TIMESTAMP(ts / 1000)) = " + monthStart.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) = " + yearStart.ToString() + ") " +
                                "ORDER BY " +
                                    "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE " +
                                    "DESC, " +
                                    "(SELECT TO_TIMESTAMP(ts / 1000)) " +
                                    "DESC";
                CRUD.sql = sql;
                CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                CRUD.cmd.Parameters.Clear();
                CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                DataTable dt = CRUD.PerformCRUD(CRUD.cmd);

                // Column 0 is turned into text using the current culture's date format.
                // CheckoutData writes this text back into its own time column, so it must parse as
                // a date there.
                string startTime = dt.Rows[0][0].ToString();
                double startVolume = Convert.ToDouble(dt.Rows[0][3].ToString());

                return (startTime, startVolume);
            }
            catch
            {
                // An empty time and 0 volume mean no reading was found. CheckoutData cannot store
                // the empty time in its time column, so it shows the "no data" warning instead.
                return ("", 0);
            }
        }

        //Xác định chỉ số cuối được mốc
        private (string endTime, double endVolume) GetEnd(string deviceName, int dayEnd, int monthEnd, int yearEnd)
        {
            try
            {
                // Mirrors GetStart for the end date and keeps the latest volume reading on dayEnd
                // of monthEnd and yearEnd.
                string sql = "SELECT " +
                                "DISTINCT ON((SELECT TO_TIMESTAMP(ts / 1000)) ::DATE)" +
                                "(SELECT TO_TIMESTAMP(ts / 1000)), " +
                                "(SELECT name FROM device WHERE name = @deviceName), " +
                                "(SELECT REPLACE(key, 'volume', 'Thể tích') AS clnType), " +
                                "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                "FROM " +
                                    "ts_kv " +
                                "WHERE " +
                                    "key = 'volume' " +
                                    "AND " +
                                    "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                    "AND" +
                                    "(SELECT DATE_PART('day', TO_TIMESTAMP(ts / 1000)) = " + dayEnd.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('month', TO_TIMESTAMP(ts / 1000)) = " + monthEnd.ToString() + ") " +
                                    "AND" +
                                    "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) = " + yearEnd.ToString() + ") " +
                                "ORDER BY " +
                                    "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE DESC, " +
                                "(SELECT TO_TIMESTAMP(ts/ 1000)) DESC";
                CRUD.sql = sql;
                CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                CRUD.cmd.Parameters.Clear();
                CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                DataTable dt = CRUD.PerformCRUD(CRUD.cmd);

                string endTime = dt.Rows[0][0].ToString();
                double endVolume = Convert.ToDouble(dt.Rows[0][3].ToString());

                return (endTime, endVolume);
            }
            catch
            {
                // No reading on the end day gives the same empty time and 0 as GetStart.
                return ("", 0);
            }
        }

        //Chốt số hóa đơn
        private void CheckoutData(string deviceName, int monthEnd, int yearEnd, string startTime, double startVolume, string endTime, double endVolume)
        {
            try
            {
                // The whole checkout query and grid update run on a thread pool thread. The
                // continuation below turns back on what btnCheckout_Click disabled.
                Task loadingTask = Task.Run(() =>
                {
                    // The query supplies a DataTable with the four expected columns and the meter
                    // name, using the last reading of the two latest days up to the end month. The
                    // times, labels and volumes in its rows are overwritten below, and only the
                    // meter names in column 1 are kept.
                    try
                    {
                        //load dữ liệu thể tích lớn nhất mốc cuối
                        string sql = "SELECT " +
                                        "DISTINCT ON(" +
                                            "(SELECT TO_TIMESTAMP(ts / 1000))::DATE)" +
                                            "(SELECT TO_TIMESTAMP(ts / 1000))," +
                                            "(SELECT name FROM device WHERE name = @deviceName), " +
                                            "(SELECT REPLACE(key, 'volume', 'Số đầu (m³)') AS clnType), " +
                                            "(SELECT SUM(sum) FROM (VALUES (long_v), (dbl_v)) AS clnSum(sum)) " +
                                        "FROM " +
                                            "ts_kv " +
                                        "WHERE " +
                                            "key = 'volume' " +
                                            "AND " +
                                            "(entity_id = (SELECT id FROM device WHERE name = @deviceName)) " +
                                            "AND" +
                                            "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) * 12 + DATE_PART('month', TO_TIMESTAMP(ts / 1000)) <= " + (yearEnd * 12 + monthEnd).ToString() + ") " +
                                            "AND" +
                                            "(SELECT DATE_PART('year', TO_TIMESTAMP(ts / 1000)) <= " + yearEnd.ToString() + ") " +
                                        "ORDER BY " +
                                            "(SELECT TO_TIMESTAMP(ts/ 1000))::DATE " +
                                            "DESC, " +
                                            "(SELECT TO_TIMESTAMP(ts / 1000)) " +
                                            "DESC " +
                                        "LIMIT 2";
                        CRUD.sql = sql;
                        CRUD.cmd = new Npgsql.NpgsqlCommand(CRUD.sql, CRUD.con);
                        CRUD.cmd.Parameters.Clear();
                        CRUD.cmd.Parameters.AddWithValue("@deviceName", deviceName);
                        DataTable dt = CRUD.PerformCRUD(CRUD.cmd);

                        // InsertAt adds an empty third row for the total. With fewer than two
                        // query rows, Rows[1] or Rows[2] below does not exist, and the exception
                        // lands in the catch with the warning.
                        dt.Rows.InsertAt(dt.NewRow(), 2);
                        // Row 0 becomes the start reading and row 1 the end reading, and column 2
                        // takes a caption in place of the key label. The string time is converted
                        // to the column's date type as it is stored.
                        dt.Rows[0][0] = startTime;
                        dt.Rows[0][3] = startVolume;
                        dt.Rows[0][2] = "Số đọc đầu";
                        dt.Rows[1][0] = endTime;
                        dt.Rows[1][3] = endVolume;
                        dt.Rows[1][2] = "Số đọc cuối";
                        dt.Rows[2][0] = endTime;
                        // Consumption is the end reading minus the start reading: 1350.75 −
                        // 1200.50 gives 150.25.
                        dt.Rows[2][3] = endVolume - startVolume;
                        dt.Rows[2][2] = "Tổng thể tích tiêu thụ";
                        // The total row has no meter name of its own, so it copies the one from
                        // the end row.
                        dt.Rows[2][1] = dt.Rows[1][1];

                        // Invoke waits until the grid is bound and formatted before the worker
                        // goes on to close the connection.
                        this.Invoke((MethodInvoker)delegate // update gridview UI thread
                        {
                            dgvDataTable.ReadOnly = true;
                            dgvDataTable.AutoGenerateColumns = true;
                            dgvDataTable.MultiSelect = false;
                            dgvDataTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                            dgvDataTable.DefaultCellStyle.BackColor = Color.SteelBlue;
                            dgvDataTable.ForeColor = Color.White;
                            dgvDataTable.DataSource = dt;

                            //quyết định số cột và giá trị cột
                            dgvDataTable.Columns[0].HeaderText = "THỜI GIAN";
                            dgvDataTable.Columns[1].HeaderText = "MÃ ĐỒNG HỒ";
                            dgvDataTable.Columns[2].HeaderText = "DỮ LIỆU";
                            dgvDataTable.Columns[3].HeaderText = "GIÁ TRỊ (m³)";
                            dgvDataTable.Columns[0].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm:ss";
                            dgvDataTable.Columns[3].DefaultCellStyle.Format = "N2";
                            dgvDataTable.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                            //định dạng độ rộng từng cột
                            dgvDataTable.Columns[0].Width = 165;
                            dgvDataTable.Columns[1].Width = 189;
                            dgvDataTable.Columns[2].Width = 188;
                            // The widths add up to 165 + 189 + 188 + 188 = 730 pixels. The result
                            // label then shows Rows.Count / 2, and with the three rows always
                            // present here, integer division gives 3 / 2 = 1.
                            dgvDataTable.Columns[3].Width = 188;

                            //hiển thị kết quả
                            lblResult.Text = "Kết quả: " + (dgvDataTable.Rows.Count / 2).ToString();
                        });
                        // Within this form, only the checkout path closes CRUD.con, and it does so
                        // after the grid is shown.
                        CRUD.con.Close();
                    }
                    catch (Exception)
                    {
                        // Any failure inside the task, including the missing-row and
                        // time-conversion errors above, ends as this "no data" warning.
                        MessageBox.Show("Không có dữ liệu. Chọn lại mốc thời gian.", "TÌM KIẾM DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                });

                // Runs after the task whatever happened in it, and restores the five things
                // btnCheckout_Click turned off, including the button caption.
                loadingTask.ContinueWith(t =>
                {
                    btnSearch.Invoke(new Action(() => btnSearch.Enabled = true));
                    btnExportInvoice.Invoke(new Action(() => btnExportInvoice.Enabled = true));
                    btnCheckout.Invoke(new Action(() => btnCheckout.Enabled = true));
                    btnCheckout.Invoke(new Action(() => btnCheckout.Text = "                CHỐT SỐ HÓA ĐƠN"));
                    grbSearch.Invoke(new Action(() => grbSearch.Enabled = true));
                });
            }
            catch
            {
                // Only errors raised while starting the task or attaching the continuation reach
                // this catch.
                MessageBox.Show("Không có dữ liệu. Chọn lại mốc thời gian.", "TÌM KIẾM DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //Nhấn nút Xuất Dữ Liệu
        private void btnExportData_Click(object sender, EventArgs e)
        {
            try
            {
                btnSearch.Enabled = false;
                btnCheckout.Enabled = false;
                btnExportInvoice.Enabled = false;
                btnExportData.Enabled = false;
                btnExportData.Text = "                ĐANG XUẤT DỮ LIỆU...";

                //lấy đường dẫn lưu dữ liệu excel
                SaveFileDialog save = new SaveFileDialog();
                save.InitialDirectory = @"C:\";
                save.Title = "CHỌN THƯ MỤC LƯU THỐNG KÊ DỮ LIỆU";
                save.FileName = "export.xls";
                save.Filter = "Excel file *.xls|*.xlsx";
                save.FilterIndex = 2;
                save.RestoreDirectory = true;
                // Only an OK result starts the export. Cancelling restores the buttons and caption
                // at once in the else branch.
                if (save.ShowDialog() == DialogResult.OK)
                {
                    // The dialog object is handed to the worker, where ExportExcel asks for
                    // confirmation and reads save.FileName.
                    Task loadingTask = Task.Run(() => ThreadQuestionExportData(save));

                    // Runs whether the user confirmed, declined or the export failed, because
                    // ExportExcel catches its own errors.
                    loadingTask.ContinueWith(t =>
                    {
                        btnExportData.Invoke(new Action(() => btnExportData.Text = "                XUẤT DỮ LIỆU EXCEL"));
                        btnExportData.Invoke(new Action(() => btnExportData.Enabled = true));
                        btnExportInvoice.Invoke(new Action(() => btnExportInvoice.Enabled = true));
                        btnSearch.Invoke(new Action(() => btnSearch.Enabled = true));
                        btnCheckout.Invoke(new Action(() => btnCheckout.Enabled = true));
                    });
                }
                else
                {
                    btnSearch.Enabled = true;
                    btnCheckout.Enabled = true;
                    btnExportInvoice.Enabled = true;
                    btnExportData.Enabled = true;
                    btnExportData.Text = "                XUẤT DỮ LIỆU EXCEL";
                }
            }
            catch
            {
                MessageBox.Show("Lỗi xuất dữ liệu Excel.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //Nhấn nút xuất hóa đơn excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                btnSearch.Enabled = false;
                btnCheckout.Enabled = false;
                btnExportData.Enabled = false;
                btnExportInvoice.Enabled = false;
                btnExportInvoice.Text = "                ĐANG XUẤT HÓA ĐƠN...";

                //lấy đường dẫn lưu dữ liệu excel
                SaveFileDialog save = new SaveFileDialog();
                save.InitialDirectory = @"C:\";
                save.Title = "Chọn thư mục lưu hóa đơn";
                save.FileName = "HoaDonSuDungNuoc.xls";
                save.Filter = "Excel file *.xls|*.xlsx";
                save.FilterIndex = 2;
                save.RestoreDirectory = true;
                if (save.ShowDialog() == DialogResult.OK)
                {
                    // Same flow as the data export, except that ThreadQuestionExportInvoice writes
                    // an invoice heading above the grid.
                    Task loadingTask = Task.Run(() => ThreadQuestionExportInvoice(save));

                    loadingTask.ContinueWith(t =>
                    {
                        btnExportInvoice.Invoke(new Action(() => btnExportInvoice.Text = "                XUẤT HÓA ĐƠN EXCEL"));
                        btnExportInvoice.Invoke(new Action(() => btnExportInvoice.Enabled = true));
                        btnExportData.Invoke(new Action(() => btnExportData.Enabled = true));
                        btnSearch.Invoke(new Action(() => btnSearch.Enabled = true));
                        btnCheckout.Invoke(new Action(() => btnCheckout.Enabled = true));
                    });
                }
                else
                {
                    btnSearch.Enabled = true;
                    btnCheckout.Enabled = true;
                    btnExportInvoice.Enabled = true;
                    btnExportData.Enabled = true;
                    btnExportInvoice.Text = "                XUẤT HÓA ĐƠN EXCEL";
                }
            }
            catch
            {
                MessageBox.Show("Lỗi xuất hóa đơn Excel.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        //Hỏi và xuất dữ liệu ra file Excel
        private void ThreadQuestionExportData(SaveFileDialog save)
        {
            // The data export has no title rows: returning 1 puts the column headers on worksheet
            // row 1 and the grid rows from row 2.
            ExportExcel(save, "Xuất dữ liệu ra file Excel?", "Xuất dữ liệu Excel thành công.", "Lỗi xuất dữ liệu Excel.", worksheet => 1);
        }

        //Hỏi và xuất hóa đơn ra file Excel
        private void ThreadQuestionExportInvoice(SaveFileDialog save)
        {
            // Writes a four-row heading with the meter name and the checkout date range, leaves
            // row 5 empty and returns 6. Headers therefore go on row 6, and grid rows start at row
            // 7.
            ExportExcel(save, "Xuất hóa đơn ra file Excel?", "Xuất hóa đơn Excel thành công.", "Lỗi xuất hóa đơn Excel.", worksheet =>
            {
                worksheet.Cells[1, 1] = "HÓA ĐƠN SỬ DỤNG NƯỚC";
                worksheet.Cells[2, 1] = "Mã đồng hồ:";
                // Rows[0] exists because ExportExcel checks for an empty grid before calling this.
                // Column 1 is the meter name in every grid layout this form builds.
                worksheet.Cells[2, 2] = dgvDataTable.Rows[0].Cells[1].Value;
                worksheet.Cells[3, 1] = "Từ ngày:";
                // Value.Date drops the picker's time of day, so these cells get midnight of each
                // chosen date.
                worksheet.Cells[3, 2] = dtpStartCheckout.Value.Date;
                worksheet.Cells[4, 1] = "Đến ngày:";
                worksheet.Cells[4, 2] = dtpEndCheckout.Value.Date;
                return 6;
            });
        }

        //Ghi tiêu đề, tên cột và các dòng của bảng dữ liệu vào file Excel
        private void ExportExcel(SaveFileDialog save, string question, string success, string error, Func<Excel.Worksheet, int> writeTitle)
        {
            // The question and the row check run on the Task.Run worker before Excel is opened.
            // Answering No returns, and the caller's continuation restores the buttons.
            if (MessageBox.Show(question, "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // Rows.Count counts only data rows, because the grid does not allow a new-row line.
            if (dgvDataTable.Rows.Count == 0)
            {
                MessageBox.Show("Không có dữ liệu để xuất.", "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Starts an Excel instance through COM interop and writes into the active sheet of
                // a new workbook.
                Excel.Application excel = new Excel.Application();
                Excel.Workbook workbook = excel.Workbooks.Add(Type.Missing);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.ActiveSheet;
                // The title rows come first; the grid's header goes on the row they return.
                int row = writeTitle(worksheet);
                // Worksheet cells are 1-based, hence j + 1 for grid column j.
                for (int j = 0; j < dgvDataTable.Columns.Count; j++)
                {
                    worksheet.Cells[row, j + 1] = dgvDataTable.Columns[j].HeaderText;
                }
                for (int i = 0; i < dgvDataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < dgvDataTable.Columns.Count; j++)
                    {
                        // Grid row i goes i + 1 rows below the header, so with the invoice header
                        // on row 6, grid row 0 lands on row 7. Each cell is copied from the grid's
                        // displayed value.
                        worksheet.Cells[row + i + 1, j + 1] = dgvDataTable.Rows[i].Cells[j].Value;
                    }
                }
                // SaveAs writes to the path chosen in the dialog. Close and Quit then end the
                // workbook and the Excel instance.
                workbook.SaveAs(save.FileName);
                workbook.Close();
                excel.Quit();
                MessageBox.Show(success, "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                // The message is the caller's error text, so data and invoice exports each report
                // failures in their own wording.
                MessageBox.Show(error, "THỐNG KÊ DỮ LIỆU", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
