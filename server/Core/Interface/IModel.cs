namespace NetOpenX.Rest.Core.Interface
{
    /// <summary>
    /// Marks a model of the service.
    /// </summary>
    public interface IModel
    {
    }
}
