using NorleVio.Core.DataCmdParamVOs;

namespace NorleVio.Clubcard.Tests
{
    /// <summary>
    /// A param VO of another command, which the points command can't build a query from.
    /// </summary>
    public class OtherCmdParamVO : DataCmdParamVO
    {
        public override bool Validate(bool forceApi)
        {
            return true;
        }
    }
}
