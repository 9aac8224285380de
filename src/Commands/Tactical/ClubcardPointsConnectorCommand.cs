using System;
using System.Net.Http;
using System.Collections.Generic;
using NorleVio.Core.Connector.Commands.Tactical;
using NorleVio.Core.DataCmdParamVOs;
using NorleVio.Core.Entity;
using System.Globalization;

using NorleVio.Clubcard.Entity.Tactical;
using NorleVio.Clubcard.RestResults.Tactical;
using NorleVio.Clubcard.DataCmdResponseVOs;
using NorleVio.Clubcard.DataCmdParamVOs.Tactical;

using NorleVio.Core.Common;
using NorleVio.Core.Logger;
using NorleVio.Core.Commands;
using NorleVio.Core.Connector.ConfigVOs;
using NorleVio.Core.DataCmdResponseVOs;
using NorleVio.Core;

#region Json

/*
  {
	"Threshold": 50,
	"ClubcardPoints": 4,
	"Value": 0.2,
	"StatusCode": 0,
	"StatusInfo": "ok"
  }
*/

#endregion

namespace NorleVio.Clubcard.Commands.Tactical
{
    /// <summary>
    /// Connector for the points lookup: builds the GET query from ClubcardPointsCmdParamVO, caches
    /// by command name, business and query, and wraps results as fresh, cached or obsolete responses.
    /// </summary>
    public class ClubcardPointsConnectorCommand: ConnectorCommandBase<ClubcardPointsEntity, ClubcardPointsResult>
    {

        #region Constructors

        /* ClubcardPointsConnectorCommand constructor. method set to Get.
         */

        public ClubcardPointsConnectorCommand (IConnectorCommand connectorCommandDelegate, DataCommand dataCommand, IEnumerable<DependentCacheType> cacheDependencyTypes) :
        base(connectorCommandDelegate, dataCommand, cacheDependencyTypes)
        {
            Method = HttpMethod.Get;
        }
        #endregion

        #region Communication

        /* QueryString which is appended to baseUrl.
        */

        const string ClubcardNumberFormatKey = "&clubcardnumber={0}";
        const string PostcodeFormatKey = "&postcode={0}";
        const string VersionKey = "&version=2.0";
        const string CommandKey = "COMMAND=CLUBCARDPOINTS";
        public override string QueryString
        {
            get {

                // Downcast to ClubcardPointsCmdParamVO..

                ClubcardPointsCmdParamVO commandParamsVO = DataCommand.CommandParamVO as ClubcardPointsCmdParamVO;

                // Without the expected parameter type there is nothing to build the query from, so
                // null is returned after logging rather than throwing.
                if (commandParamsVO == null) {
                    NorleVio.Core.Common.CoreContext.CoreContextManager.Logger.LogMessage(LogTypes.Controller, LogLevels.Verbose, "**** ClubcardPointsCmdParamVO is NULL");
                    return null;
                }

                // Create query key= value pairs using the CmdParam VO..(passed in via AppController.AppDataManager.cs)

                string clubcardNumberKey = string.Format(CultureInfo.InvariantCulture, ClubcardNumberFormatKey, Uri.EscapeDataString(commandParamsVO.ClubcardNumber));
                string postcodeKey = string.Format(CultureInfo.InvariantCulture, PostcodeFormatKey, Uri.EscapeDataString(commandParamsVO.Postcode));

                // Craft QueryString to append to baseUrl.. (?COMMAND=CLUBCARDPOINTS&clubcardnumber=...&postcode=...&version=2.0)

                return string.Format(CultureInfo.InvariantCulture, "?{0}{1}{2}{3}", CommandKey, clubcardNumberKey, postcodeKey, VersionKey);

            }
        }

        #endregion

        #region Cache

        /* WhereClause determines where clause in SQLite query, based on Command, Business and QueryString.
         */

        protected override string WhereClause
        {
            get {
                // Each value is embedded in a quoted SQL literal, so each is passed through
                // EscapeSqlLiteral to keep a single quote from ending the string.
                return string.Format(CultureInfo.InvariantCulture, "Command='{0}' AND Business = '{1}' AND QueryString = '{2}'", EscapeSqlLiteral(DataCommand.CommandName), EscapeSqlLiteral(DataCommand.Business), EscapeSqlLiteral(QueryString));
            }
        }

        /// <summary>
        /// Doubles single quotes for a SQLite string literal, e.g. O'Neil becomes O''Neil. A null
        /// input gives null, which string.Format renders as empty.
        /// </summary>
        static string EscapeSqlLiteral(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return text == null ? null : text.Replace("'", "''");
        }


        /* ClubcardPointsConnectorCommand CommandCacheRule. Returned to DataCommand for dependent cache class.
         */

        protected override CommandCacheRuleEntity CommandCacheRule
        {
            get
            {
                CommandCacheRuleEntity commandCacheRule = new CommandCacheRuleEntity();

                // Indexed for SQLite query

                commandCacheRule.Command = DataCommand.CommandName;
                // These fields must match the values WhereClause filters on, or cached rows
                // are never found again.
                commandCacheRule.Business = DataCommand.Business;
                commandCacheRule.QueryString = QueryString;

                return commandCacheRule;

            }
        }
        #endregion

        #region Utils

        /* Gets Command DataResponse, used for CacheOnly and CacheExpired (obsolete cache)
        */

        public override DataResponse GetCommandResponseFromCachedObject (ClubcardPointsEntity persistentObject,
            bool cacheExpired)
        {
            // Create Command response.

            int statusCode = 0;
            // Status code is always 0 here; only the info text and DataStatus tell a caller
            // whether the cached record is current or expired.
            string statusInfo = (!cacheExpired) ? Resources.DataFromCache : Resources.ObsoleteDataFromCache;
            DataStatus dataStatus = (!cacheExpired) ? DataStatus.Cached : DataStatus.Obsolete;

            return new ClubcardPointsCmdResponse(statusCode, statusInfo, persistentObject, dataStatus);
        }

        /* Gets the persistent object for storage, called when new data is back from Web Service, and the persistent cache is updated,
         * when contacting the remote Web Service.
        */

        public override ClubcardPointsEntity GetObjectForPersistence (ClubcardPointsResult returnType)
        {
            // Null is returned when the reply is missing or StatusCode is nonzero, so an error
            // reply does not overwrite the cache.
            ClubcardPointsEntity restData = null;

            // When validating returnType from RestService call, check statusCode.

            if (returnType != null && returnType.StatusCode == 0)
            {
                NorleVio.Core.Common.CoreContext.CoreContextManager.Logger.LogMessage(LogTypes.Controller, LogLevels.Verbose, "ClubcardPointsResult is valid.");
                restData = new ClubcardPointsEntity (returnType.Threshold, returnType.ClubcardPoints, returnType.Value);
            }

            return restData;

        }


        /* DataResponse built from the Rest result.
         */

        public override DataResponse GetCommandResponseFromRestResponse (ClubcardPointsResult result)
        {
            DataResponse commandResponse = null;

            // Unlike GetObjectForPersistence, a nonzero StatusCode still yields a Fresh response;
            // the service's code and info are passed through for the caller to check.
            if (result != null)
            {

                // Create Entity Children:

                // ClubcardPointsEntity (populated with returned DataModel RestResult object)

                ClubcardPointsEntity clubcardPoints = new ClubcardPointsEntity (result.Threshold, result.ClubcardPoints, result.Value);

                // Complete Command Response.

                #region log

                NorleVio.Core.Common.CoreContext.CoreContextManager.Logger.LogMessage(LogTypes.Controller, LogLevels.Verbose,
                    "ClubcardPointsResult  is valid, create DataResponse");

                #endregion

                // Create DataResponse object to be returned through DataController to App Layer.

                commandResponse = new ClubcardPointsCmdResponse(result.StatusCode,
                    result.StatusInfo, clubcardPoints, DataStatus.Fresh);

            }

            return commandResponse;
        }
        #endregion

    }
}
