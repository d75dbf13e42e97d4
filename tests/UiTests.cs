using System;
using System.Data;
using System.Windows.Forms;
using Alravio.Configuration;
using Alravio.Listener;
using Xunit;

namespace Alravio.Tests
{
    public class UiTests : StandInTests
    {
        string SaveListener(string id, bool active)
        {
            Listener.Listener l = new Listener.Listener(_sql.Server, "sa", "Secret1", false, id);
            l.EventManager.AddRange(new EventClass[] { EventClass.FailedLogin }, true);
            l.LoggerManager.Add(DefaultReportServer.Get());
            string internalName = Guid.NewGuid().ToString();
            Storage.SaveListenerManagerConfig(l, System.IO.Path.Combine(System.IO.Path.GetTempPath(), internalName + "_evtclass.sxp"), active, internalName, "");
            return internalName;
        }

        int SelfAudit(SelfAuditEvents.SelfAudit evt)
        {
            return Rows("SELECT RowNumber FROM AuditDb..Alravio_S3lfAud1t WHERE EventId = " + (int)evt).Rows.Count;
        }

        [Fact]
        public void ListenerMenusStoreTheirChangeAndPostTheirCommand()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            string prod = SaveListener("Prod", false);
            Util.Registry.StoreInRegistry("Status", "Listening", @"Configuration\Listeners\" + prod);
            Util.Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString(), @"Configuration\Listeners\" + prod);
            Alravio.UI.Main m = Ui.MainBehindCheck();
            ListView list = Ui.Get<ListView>(m, "listViewNetworks");
            Assert.Equal("Prod", list.Items[0].Text);
            Assert.Equal(3, list.Items[0].ImageIndex);
            Assert.Equal("No", list.Items[0].SubItems[4].Text);

            Ui.Select(m, "Prod");
            Ui.Click(m, "activateToolStripMenuItem_Click");
            Assert.True(Storage.IsActive(prod));
            Ui.Click(m, "startListenerToolStripMenuItem3_Click");
            Ui.Click(m, "stopListenerToolStripMenuItem3_Click");
            Assert.Equal(new[] { "START|" + prod, "STOP|" + prod }, Ui.Commands().ToArray());
            Ui.Click(m, "deactivateToolStripMenuItem_Click");
            Assert.False(Storage.IsActive(prod));
            Ui.Click(m, "activateAndStartToolStripMenuItem_Click");
            Assert.True(Storage.IsActive(prod));
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerDectivated));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerActivated));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerStarted));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerStopped));
            Alravio.Command.Clear();

            // Copy and Paste make a second listener "Prod*" and ask the service to add it
            Ui.Click(m, "copyToolStripMenuItem1_Click");
            Ui.Click(m, "pasteToolStripMenuItem1_Click");
            string copy = Storage.GetInternalNameFromID("Prod*");
            Assert.NotEqual("", copy);
            Assert.Equal(new[] { "ADDLS|" + copy }, Ui.Commands().ToArray());
            Assert.Equal(2, list.Items.Count);

            // Delete asks first
            Ui.Select(m, "Prod*");
            Ui.Answer("Confirm", DialogResult.Yes);
            Ui.Click(m, "deleteToolStripMenuItem_Click_1");
            Assert.Equal("", Storage.GetInternalNameFromID("Prod*"));
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerDeleted));
            Assert.Single(list.Items);
            m.Close();
        }
    }
}
