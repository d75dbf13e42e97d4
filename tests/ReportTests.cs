using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Alravio.Configuration;
using Xunit;

namespace Alravio.Tests
{
    /// <summary>
    /// Reports are run from the main window against rows put straight into AuditDb..LogData.
    /// </summary>
    public class ReportTests : StandInTests
    {
        /// <summary>
        /// Inserts one row dated daysAgo days back; the SQLXPert columns get fixed values, and null
        /// arguments become NULL.
        /// </summary>
        void Logged(int eventClass, string login, int daysAgo, int success, string objectName = null, string text = null, string server = null)
        {
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand("INSERT INTO AuditDb..LogData (EventClass, LoginName, StartTime, Success, ObjectName, TextData, SQLXPertHash, SQLXPertCID, SQLXPertGUID, SQLXPertSQLServerName) " +
                    "VALUES (@e, @l, @t, @s, @o, @x, 'h', 'c', 'g', @n)", c);
                cmd.Parameters.AddWithValue("@e", eventClass);
                cmd.Parameters.AddWithValue("@l", login);
                cmd.Parameters.AddWithValue("@t", DateTime.Now.AddDays(-daysAgo));
                cmd.Parameters.AddWithValue("@s", success);
                cmd.Parameters.AddWithValue("@o", (object)objectName ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@x", (object)text ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@n", (object)server ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The preview window a report opened: its header lines, and its data lines after the
        /// blank one.
        /// </summary>
        static string[] Preview(out string[] header)
        {
            // The last Preview form is the report just opened; closing it keeps the next lookup
            // from finding it again.
            Form preview = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Preview");
            string[] lines = ((TextBox)preview.Controls["preview"]).Lines;
            preview.Close();
            // Without a blank line, every line counts as header and no data lines come back.
            header = lines.TakeWhile(l => l != "").ToArray();
            return lines.SkipWhile(l => l != "").Skip(1).ToArray();
        }

        static string[] Preview()
        {
            string[] header;
            return Preview(out header);
        }

        /// <summary>
        /// A custom report: the date choice and logins picked in ReportPickUserDate.
        /// </summary>
        static string[] Custom(Alravio.UI.Main m, string handler, string logins, int fromDaysAgo, int toDaysAgo)
        {
            // The callback fills in and confirms the dialog, and it is set before the menu click
            // that opens it.
            Ui.When<Alravio.UI.ReportPickUserDate>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxLogins").Text = logins;
                Ui.Get<RadioButton>(f, "radioButtonRange").Checked = true;
                // Dates count whole days back from today, so fromDaysAgo must be the larger of the
                // two.
                Ui.Get<DateTimePicker>(f, "dateTimePickerFrom").Value = DateTime.Today.AddDays(-fromDaysAgo);
                Ui.Get<DateTimePicker>(f, "dateTimePickerTo").Value = DateTime.Today.AddDays(-toDaysAgo);
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, handler);
            return Preview();
        }

        [Fact]
        public void EachReportShowsTheRowsItsSqlSelects()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            // Class 20 rows: sa and bob today, and sa ten days back, so Today shows two rows and
            // Last 7 Days shows two.
            Logged(20, "sa", 0, 0);
            Logged(20, "bob", 0, 0);
            Logged(20, "sa", 10, 0);
            Logged(14, "sa", 0, 1);
            Logged(114, "sa", 0, 1, "Payroll");
            Logged(114, "sa", 0, 0, "Secrets");
            Logged(12, "sa", 0, 1, null, "SELECT 1");
            Logged(10, "sa", 20, 1, null, "exec sp_who");
            SelfAuditEvents.StoreEvent(SelfAuditEvents.SelfAudit.ListenerAdded, "Audited change");
            Alravio.UI.Main m = Ui.MainBehindCheck();

            Ui.Click(m, "todayToolStripMenuItem1_Click");
            string[] header;
            string[] rows = Preview(out header);
            Assert.Contains("Failed Logins", header);
            Assert.Equal(new[] { "bob", "sa" }, rows.Select(r => r.Split('\t')[1]).OrderBy(x => x).ToArray());
            Ui.Click(m, "last7DaysToolStripMenuItem1_Click");
            Assert.Equal(2, Preview().Length);
            // Bob has one failed login in the last 15 days; for sa, the range from 15 to 5 days
            // back holds only the row from ten days ago.
            Assert.Single(Custom(m, "customToolStripMenuItem1_Click", "bob", 15, 0));
            Assert.Single(Custom(m, "customToolStripMenuItem1_Click", "sa", 15, 5));
            // The same in a culture that writes the day first
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Assert.Single(Custom(m, "customToolStripMenuItem1_Click", "sa", 20, 5));
            // The thread's culture is put back so that later tests keep theirs.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            Ui.Click(m, "todayToolStripMenuItem2_Click");
            Assert.Single(Preview());
            Ui.Click(m, "todayToolStripMenuItem_Click");
            // Only the failed access to Secrets shows here; the successful Payroll access shows in
            // the next report.
            Assert.EndsWith("Secrets", Assert.Single(Preview()));
            Ui.Click(m, "todayToolStripMenuItem3_Click");
            Assert.EndsWith("Payroll", Assert.Single(Preview()));
            // The custom object access report shows the successful accesses too
            Assert.EndsWith("Payroll", Assert.Single(Custom(m, "customToolStripMenuItem3_Click", "sa", 1, 0)));

            Ui.Click(m, "last7DaysSAReportToolStripMenuItem_Click");
            Assert.EndsWith("SELECT 1", Assert.Single(Preview()));
            // Thirty days reaches the exec sp_who row from 20 days back, giving two rows.
            Ui.Click(m, "last30DaysSAReportToolStripMenuItem_Click");
            Assert.Equal(2, Preview().Length);
            Assert.Empty(Custom(m, "userActivityToolStripMenuItem1_Click", "nobody", 30, 0));

            // The self-audit report takes no logins; it shows the event stored through
            // SelfAuditEvents above.
            Assert.EndsWith("Audited change", Assert.Single(Custom(m, "selfAuditReportToolStripMenuItem_Click", "", 1, 0)));
            Ui.Done(m);
        }

        [Fact]
        public void HeaderShowsTheServersAliasesAndTheLogo()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Logged(20, "sa", 0, 0, null, null, "PRODSQL01");
            Logged(20, "bob", 0, 0);
            Alravio.UI.Main m = Ui.MainBehindCheck();
            string[] plain;
            Ui.Click(m, "todayToolStripMenuItem1_Click");
            // With no logo set, the preview has no picture control.
            Assert.Null(Application.OpenForms.Cast<Form>().Last(f => f.Text == "Preview").Controls["picture"]);
            Preview(out plain);

            System.Collections.Hashtable aliases = new System.Collections.Hashtable();
            // The alias key differs in case from the row's server name and still applies; the
            // unused alias adds no line.
            aliases.Add("ProdSQL01", "VR-Production-DB");
            aliases.Add("OTHER", "Unused");
            ServerAliases.Aliases = aliases;
            // GetTempFileName creates a file, and appending ".png" names a second, new file for
            // the 40x20 bitmap.
            string logo = System.IO.Path.GetTempFileName() + ".png";
            new System.Drawing.Bitmap(40, 20).Save(logo, System.Drawing.Imaging.ImageFormat.Png);
            Logo.LogoPath = logo;
            Ui.Click(m, "todayToolStripMenuItem1_Click");
            // A width of 40 shows that the picture was loaded from the logo file.
            Assert.Equal(40, ((PictureBox)Application.OpenForms.Cast<Form>().Last(f => f.Text == "Preview").Controls["picture"]).Image.Width);
            string[] header;
            Preview(out header);
            // The header gains the alias of the rows' one server
            Assert.Equal(plain.Length + 1, header.Length);
            Assert.Contains("VR-Production-DB", header);
            Ui.Done(m);
        }
    }
}
