/*
 * Answers a data command from a SQLite cache or from the service behind an IConnectorCommand.
 * ExecuteAsync checks the parameters and looks up the rule matching WhereClause and its entity
 * row. It returns that record while it is within ConnectorConfig.CacheLifetime and ForceApi is
 * off. Otherwise it sends the query, deserializes the JSON into TResult, replaces the rule and the
 * record, and builds the response from the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite;
using NorleVio.Core.Commands;
using NorleVio.Core.Common.CoreContext;
using NorleVio.Core.Connector.ConfigVOs;
using NorleVio.Core.DataCmdResponseVOs;
using NorleVio.Core.Entity;

namespace NorleVio.Core.Connector.Commands.Tactical
{
    /// <summary>
    /// Runs a connector command: validates its parameters, answers from the SQLite cache while the
    /// record is current, else asks the service, stores what it answers and wraps the result.
    /// </summary>
    public abstract class ConnectorCommandBase<TEntity, TResult> where TEntity : class, new()
    {
        /// <summary>
        /// For an entity type with a property named Id, that property becomes an auto-incremented
        /// primary key, which Find and Delete by rule.EntityId rely on.
        /// </summary>
        const CreateFlags TableFlags = CreateFlags.ImplicitPK | CreateFlags.AutoIncPK;

        readonly IConnectorCommand connectorCommandDelegate;

        #region Constructors

        protected ConnectorCommandBase(IConnectorCommand connectorCommandDelegate, DataCommand dataCommand, IEnumerable<DependentCacheType> cacheDependencyTypes)
        {
            this.connectorCommandDelegate = connectorCommandDelegate;
            DataCommand = dataCommand;
            CacheDependencyTypes = cacheDependencyTypes;
        }
        #endregion

        public DataCommand DataCommand { get; private set; }
        public IEnumerable<DependentCacheType> CacheDependencyTypes { get; private set; }
        public HttpMethod Method { get; protected set; }

        #region Command

        public abstract string QueryString { get; }
        protected abstract string WhereClause { get; }
        protected abstract CommandCacheRuleEntity CommandCacheRule { get; }
        public abstract DataResponse GetCommandResponseFromCachedObject(TEntity persistentObject, bool cacheExpired);
        public abstract TEntity GetObjectForPersistence(TResult returnType);
        public abstract DataResponse GetCommandResponseFromRestResponse(TResult result);

        #endregion

        #region Execution

        public async Task<DataResponse> ExecuteAsync()
        {
            string queryString;
            // QueryString is read only when validation passes; a null query string means these
            // parameters can't form this command's request, answered as -1.
            if (!DataCommand.CommandParamVO.Validate(DataCommand.ForceApi) || (queryString = QueryString) == null)
            {
                return new DataResponse(-1, Resources.InvalidParameters);
            }

            ConnectorConfigVO config = CoreContextManager.ConnectorConfig;
            using (SQLiteConnection db = new SQLiteConnection(config.DatabasePath))
            {
                db.CreateTable<CommandCacheRuleEntity>(TableFlags);
                db.CreateTable<TEntity>(TableFlags);
                CommandCacheRuleEntity rule = db.Query<CommandCacheRuleEntity>("SELECT * FROM CommandCacheRuleEntity WHERE " + WhereClause).FirstOrDefault();
                TEntity cached = rule == null ? null : db.Find<TEntity>(rule.EntityId);
                // Example: with a five-minute lifetime, a record stored six minutes ago is
                // expired; no record is never counted as expired.
                bool expired = cached != null && DateTime.UtcNow - rule.Stored > config.CacheLifetime;
                if (cached != null && !expired && !DataCommand.ForceApi)
                {
                    return GetCommandResponseFromCachedObject(cached, false);
                }

                TResult result;
                try
                {
                    result = JsonConvert.DeserializeObject<TResult>(await connectorCommandDelegate.SendAsync(Method, queryString));
                }
                catch (HttpRequestException)
                {
                    // The old record is served on failure even under ForceApi, with expired
                    // telling the subclass whether it is past its lifetime; with no record the
                    // answer is -2.
                    return cached != null ? GetCommandResponseFromCachedObject(cached, expired) : new DataResponse(-2, Resources.ServiceUnavailable);
                }

                TEntity entity = GetObjectForPersistence(result);
                // A null entity stores nothing and leaves the old rule and record in place.
                if (entity != null)
                {
                    db.RunInTransaction(() =>
                    {
                        // The old pair is removed first so the filter keeps a single rule, and the
                        // transaction undoes the deletes if an insert fails.
                        db.Execute("DELETE FROM CommandCacheRuleEntity WHERE " + WhereClause);
                        if (rule != null)
                        {
                            db.Delete<TEntity>(rule.EntityId);
                        }
                        db.Insert(entity);
                        CommandCacheRuleEntity newRule = CommandCacheRule;
                        // Read after inserting the entity and before inserting the rule,
                        // last_insert_rowid is the entity's new row id.
                        newRule.EntityId = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
                        newRule.Stored = DateTime.UtcNow;
                        db.Insert(newRule);
                    });
                }

                return GetCommandResponseFromRestResponse(result);
            }
        }
        #endregion
    }
}
