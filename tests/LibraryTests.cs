using System;
using System.IO;
using Alravio;
using Alravio.Listener;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;
using Xunit;

namespace Alravio.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void EventUtilStorageRoundTrips()
        {
            Assert.Equal("2a", EventUtil.GetHexForStorage("*").Substring(0, 2).ToLower());
            Assert.Equal("p@ss 'word'", EventUtil.GetStringFromStorage(EventUtil.GetHexForStorage("p@ss 'word'", true), true));
            Assert.Equal("plain", EventUtil.GetStringFromStorage(EventUtil.GetHexForStorage("plain", false), false));
        }

        [Fact]
        public void TemplateSaveThenOpen()
        {
            EventMgr mgr = new Listener.Listener("srv", "", "", false, "T").EventManager;
            mgr.AddRange(new EventClass[] { EventClass.FailedLogin, EventClass.AuditObjectPermission }, true);
            mgr.Filters.Add(new Filter("sa", DataColumn.LoginName, FilterOperators.Like));
            mgr.ExcludeSystemIDs = true;
            mgr.RegularExpressions.IncludeWhenMatch = false;
            mgr.RegularExpressions.RegularExpressions.Add("^SELECT .*Secret");
            string file = Path.GetTempFileName();
            Template.Save(file, mgr.Template);
            EventMgrStore store = Template.Open(file);
            Assert.Equal(2, store._eventClass.Count);
            Assert.Equal(EventClass.AuditLoginFailedEvent, store._eventClass[0].EventClassID);
            Assert.Equal(EventClass.AuditObjectPermission, store._eventClass[1].EventClassID);
            Assert.Single(store._filters);
            Assert.Equal("sa", store._filters[0].Value);
            Assert.True(store._excludeSystemId);
            Assert.False(store._regEx.IncludeWhenMatch);
            Assert.Equal("^SELECT .*Secret", store._regEx.RegularExpressions[0]);
        }
    }
}
