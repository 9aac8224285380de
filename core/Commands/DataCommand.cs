using NorleVio.Core.DataCmdParamVOs;

namespace NorleVio.Core.Commands
{
    /// <summary>
    /// A request for data: the command's name, the business it is for and its parameters.
    /// ForceApi asks the service even when the cache is fresh.
    /// </summary>
    public class DataCommand
    {
        #region Constructors

        public DataCommand(string commandName, string business, DataCmdParamVO commandParamVO)
        {
            CommandName = commandName;
            Business = business;
            CommandParamVO = commandParamVO;
        }
        #endregion

        public string CommandName { get; private set; }
        public string Business { get; private set; }
        public DataCmdParamVO CommandParamVO { get; private set; }
        public bool ForceApi { get; set; }
    }
}
