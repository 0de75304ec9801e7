namespace NetOpenX.Rest.Client.Model.NetOpenX
{
    /// <summary>
    /// Stok temel bilgileri
    /// </summary>
    public class ItemsPrimInfo
    {
    }
}
