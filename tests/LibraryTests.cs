using System;
using System.IO;
using Alravio;
using Alravio.Listener;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;
using Alravio.Configuration;
using Alravio.Listener.Logger;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alravio.Tests
{
    /// <summary>
    /// Tests in this assembly run one after another, as the attribute above sets, because several
    /// of them save the same SMTP, syslog and listener settings.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void EventUtilStorageRoundTrips()
        {
            // '*' is 0x2A in ASCII, so its encoding begins with those two hex digits; ToLower
            // keeps the check indifferent to the digits' case.
            Assert.Equal("2a", EventUtil.GetHexForStorage("*").Substring(0, 2).ToLower());
            // The flag given to GetStringFromStorage must be the one the value was encoded with;
            // quotes, '@' and the space survive the round trip.
            Assert.Equal("p@ss 'word'", EventUtil.GetStringFromStorage(EventUtil.GetHexForStorage("p@ss 'word'", true), true));
            Assert.Equal("plain", EventUtil.GetStringFromStorage(EventUtil.GetHexForStorage("plain", false), false));
        }

        [Fact]
        public void TemplateSaveThenOpen()
        {
            // Only the listener's event manager is used, and the listener is never started here.
            EventMgr mgr = new Listener.Listener("srv", "", "", false, "T").EventManager;
            mgr.AddRange(new EventClass[] { EventClass.FailedLogin, EventClass.AuditObjectPermission }, true);
            mgr.Filters.Add(new Filter("sa", DataColumn.LoginName, FilterOperators.Like));
            mgr.ExcludeSystemIDs = true;
            mgr.RegularExpressions.IncludeWhenMatch = false;
            mgr.RegularExpressions.RegularExpressions.Add("^SELECT .*Secret");
            // A 1000-character expression goes into the file too; only the first expression is
            // checked on reading back.
            mgr.RegularExpressions.RegularExpressions.Add(new string('x', 1000));
            string file = Path.GetTempFileName();
            Template.Save(file, mgr.Template);
            // The file holds the document and nothing after it
            Assert.EndsWith("</root>", File.ReadAllText(file), StringComparison.Ordinal);
            // An event that this build has no class for is passed over
            File.WriteAllText(file, File.ReadAllText(file).Replace("id=\"" + (int)EventClass.AuditLoginFailedEvent + "\"", "id=\"9999\""), System.Text.Encoding.Unicode);
            // With its id swapped, the failed-login class is dropped on reading, but the classes
            // and filters after it still load.
            EventMgrStore store = Template.Open(file);
            Assert.Single(store._eventClass);
            Assert.Equal(EventClass.AuditObjectPermission, store._eventClass[0].EventClassID);
            Assert.Single(store._filters);
            // Saving again from the unchanged manager overwrites the edited file with the full
            // template.
            Template.Save(file, mgr.Template);
            store = Template.Open(file);
            Assert.Equal(2, store._eventClass.Count);
            // FailedLogin was added, and it comes back as AuditLoginFailedEvent; classes keep the
            // order they were added in.
            Assert.Equal(EventClass.AuditLoginFailedEvent, store._eventClass[0].EventClassID);
            Assert.Equal(EventClass.AuditObjectPermission, store._eventClass[1].EventClassID);
            Assert.Single(store._filters);
            Assert.Equal("sa", store._filters[0].Value);
            Assert.True(store._excludeSystemId);
            Assert.False(store._regEx.IncludeWhenMatch);
            Assert.Equal("^SELECT .*Secret", store._regEx.RegularExpressions[0]);
        }
    
        [Fact]
        public void FilterStorageAndSQL()
        {
            Filter like = new Filter("sa'%", DataColumn.LoginName, FilterOperators.Like);
            string stored = Filter.GetStorageString(like);
            // The stored form opens with the comparison code 06 and the column 11, the same
            // numbers the SQL below passes as 6 and 11.
            Assert.StartsWith("0611", stored);
            // Lower-casing the stored string must not change what is read back.
            Filter back = Filter.GetFilterFromStorage(stored.ToLower());
            Assert.Equal("sa'%", back.Value);
            Assert.Equal(DataColumn.LoginName, back.DataColumn);
            Assert.Equal(FilterOperators.Like, back.FilterOp);
            // Arguments of sp_trace_setfilter: trace id 5, column 11, logical operator 0 (AND),
            // comparison 6 (LIKE), then the value as N'...' with its single quote doubled.
            Assert.Equal(" exec sp_trace_setfilter 5, 11, 0, 6, N'sa''%' ", like.GetSQL(5, DataColumn.Undefined, true));
            // A second Like on the same column is joined with OR
            Assert.Equal(" exec sp_trace_setfilter 5, 11, 1, 6, N'sa''%' ", like.GetSQL(5, DataColumn.LoginName, false));

            Filter number = new Filter("100", DataColumn.ObjectID, FilterOperators.GreaterThanOrEqual);
            // Numbers go through the @intFilter variable rather than a literal; column 22 is
            // ObjectID and comparison 4 is greater than or equal.
            Assert.Equal(" SET @intFilter = 100 exec sp_trace_setfilter 5, 22, 0, 4,  @intFilter  ", number.GetSQL(5, DataColumn.Undefined, true));
            // Text columns take no greater-than, numbers no Like
            Assert.Equal("", new Filter("a", DataColumn.LoginName, FilterOperators.GreaterThan).GetSQL(5, DataColumn.Undefined, true));
            // An operator that does not suit the column gives an empty string, not an exception.
            Assert.Equal("", new Filter("1", DataColumn.SPID, FilterOperators.Like).GetSQL(5, DataColumn.Undefined, true));
        }

        [Fact]
        public void FilterRegExIncludesOrExcludes()
        {
            FilterRegEx re = new FilterRegEx();
            re.RegularExpressions.Add("password");
            // Matching ignores case: "password" matches "PASSWORD".
            Assert.True(re.ShouldLogSQL("ALTER LOGIN x WITH PASSWORD = 'y'"));
            // With IncludeWhenMatch as it stands here, only SQL that matches is logged.
            Assert.False(re.ShouldLogSQL("select 1"));
            re.IncludeWhenMatch = false;
            Assert.False(re.ShouldLogSQL("ALTER LOGIN x WITH PASSWORD = 'y'"));
            Assert.True(re.ShouldLogSQL("select 1"));
            // An expression that does not parse throws nothing; with exclusion on, the statement
            // is still logged.
            re.RegularExpressions[0] = "(";
            Assert.True(re.ShouldLogSQL("select 1"));
        }

        [Fact]
        public void StorageSavesThenLoadsAListenerWithItsLoggers()
        {
            // Get builds each logger from these saved settings, which is why the syslog logger
            // read back below has port 5514.
            SMTP.Save("127.0.0.1", 2525, "audit@here", "dba@here", false, "", "");
            Alravio.Configuration.Syslog.Save("127.0.0.1", 5514);
            Listener.Listener l = new Listener.Listener("127.0.0.1,14330", "sa", "Secret1", false, "Stored");
            l.EventManager.AddRange(new EventClass[] { EventClass.FailedLogin }, true);
            l.LoggerManager.Add(DefaultReportServer.Get());
            LoggerSMTP mail = SMTP.Get();
            mail.Enabled = true;
            mail.Subject = "Alert";
            l.LoggerManager.Add(mail);
            LoggerSyslog sys = Alravio.Configuration.Syslog.Get();
            sys.Enabled = true;
            sys.CustomMessage = "custom";
            l.LoggerManager.Add(sys);
            string internalName = Guid.NewGuid().ToString();
            // The event class file is named after the internal name; a fresh GUID keeps runs from
            // clashing.
            Storage.SaveListenerManagerConfig(l, Path.Combine(Path.GetTempPath(), internalName + "_evtclass.sxp"), true, internalName, "srv-guid");

            // The lookup by ID ignores case: "stored" finds the listener saved as "Stored".
            Assert.Equal(internalName, Storage.GetInternalNameFromID("stored"));
            Assert.Equal("Stored", Storage.GetIDFromInternalName(internalName));
            Listener.Listener back = Storage.GetListenerManagerFromConfig().GetListener("Stored");
            Assert.Equal("127.0.0.1,14330", back.ServerName);
            Assert.Equal("sa", back.UID);
            Assert.Equal("Secret1", back.PWD);
            Assert.True(Storage.IsActive(back));
            Assert.Equal(EventClass.AuditLoginFailedEvent, back.EventManager.EventClasses[0].EventClassID);
            var loggers = back.LoggerManager.LoggersCollection;
            // Loggers come back in the order they were added.
            Assert.Equal(new[] { LoggerType.SQLServer, LoggerType.SMTP, LoggerType.Syslog }, loggers.ConvertAll(x => x.LogType).ToArray());
            // Each loaded logger refers to the listener it was loaded with, not to a copy.
            Assert.All(loggers, x => Assert.Same(back, x.Listener));
            Assert.Equal("Alert", ((LoggerSMTP)loggers[1]).Subject);
            Assert.Equal(5514, ((LoggerSyslog)loggers[2]).Port);
            Assert.Equal("custom", ((LoggerSyslog)loggers[2]).CustomMessage);
            // Only the custom message was set, so the template comes back empty.
            Assert.Equal("", ((LoggerSyslog)loggers[2]).Template);

            // After Delete the lookup gives an empty string, not null.
            Storage.Deactivate(back);
            Assert.False(Storage.IsActive(internalName));
            Storage.Delete(back);
            Assert.Equal("", Storage.GetInternalNameFromID("Stored"));
        }
    }
}
