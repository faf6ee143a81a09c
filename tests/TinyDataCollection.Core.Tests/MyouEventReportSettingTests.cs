/*
 * Checks that constructing MyouEventReportSetting configures the passed MyouWebService. The target
 * is set to FixedParam.UserId, "$is_user" is set to "0", and reports are withheld while no target
 * is set. A null service is rejected with ArgumentNullException.
 */
using System;
using TinyDataCollection.Core.Friday.Collection;
using TinyDataCollection.Core.Friday.Net;
using Xunit;

namespace TinyDataCollection.Core.Tests
{
    public class MyouEventReportSettingTests
    {
        [Fact]
        public void Constructor_SetsTargetAndCommonPropertiesAndWithholdsUntargetedReports()
        {
            var service = new MyouWebService();

            new MyouEventReportSetting(service);

            Assert.Equal(FixedParam.UserId, service.Target);
            Assert.Equal("0", service.CommonProperties["$is_user"]);
            Assert.False(service.IsReportWhileTargetIsNull);
            Assert.Throws<ArgumentNullException>(() => new MyouEventReportSetting(null));
        }
    }
}
