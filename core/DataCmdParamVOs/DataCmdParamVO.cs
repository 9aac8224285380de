namespace NorleVio.Core.DataCmdParamVOs
{
    /// <summary>
    /// Parameters of a data command; the command runs only when they validate.
    /// </summary>
    public abstract class DataCmdParamVO
    {
        public abstract bool Validate(bool forceApi);
    }
}
