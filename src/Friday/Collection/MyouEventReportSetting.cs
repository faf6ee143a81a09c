/*
 * Configures a MyouWebService when constructed. It first turns off reporting while the target is
 * null, then sets the target to FixedParam.UserId together with a fixed dictionary of common
 * properties.
 */
using System;
using System.Collections.Generic;
using TinyDataCollection.Core.Friday.Net;

namespace TinyDataCollection.Core.Friday.Collection
{
    internal class MyouEventReportSetting
    {
        private readonly MyouWebService _myouWebService;

        public MyouEventReportSetting(MyouWebService eventWebService)
        {
            _myouWebService = eventWebService ??
                              throw new ArgumentNullException(nameof(eventWebService));
            // This is set before SetTargetAndCommonInfos runs, so the flag already holds when the
            // target is assigned.
            _myouWebService.IsReportWhileTargetIsNull = false;
            SetTargetAndCommonInfos();
        }

        private void SetTargetAndCommonInfos()
        {
            string resourceId;
            var commonInfos = GetCommonProperties(out resourceId);
            var uid = FixedParam.UserId;
            _myouWebService.SetTarget(uid, commonInfos);
        }

        private static Dictionary<string, object> GetCommonProperties(out string resourceId)
        {
            resourceId = FixedParam.UserId;
            // Each call builds a new dictionary whose one entry marks "$is_user" with the string
            // "0", not a number.
            return new Dictionary<string, object>
            {
                { "$is_user", "0" }
            };
        }
    }
}
