namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    /// <summary>
    /// Stok ek bilgileri
    /// </summary>
    public class ItemsSuppInfo
    {
    }
}
