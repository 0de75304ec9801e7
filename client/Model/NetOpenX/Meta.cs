namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    /// <summary>
    /// Meta data of a payload.
    /// </summary>
    public class Meta
    {
    }
}
