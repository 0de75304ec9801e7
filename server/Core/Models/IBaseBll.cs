namespace NetOpenX.Rest.Core.Models
{
    /// <summary>
    /// Marks a business class of model T.
    /// </summary>
    public interface IBaseBll<T>
    {
    }
}
