using NetOpenX.Rest.Core.Interface;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Reçeteden iş emri
    /// </summary>
    public class ProductionOrderFromBOM : IModel
    {
    }
}
