/*
 * Gives the partial PlanningRecord model, an IModel, a public parameterless constructor that does
 * nothing.
 */
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;

namespace NetOpenX.Rest.Model.NetOpenX
{   
    public partial class PlanningRecord : IModel
    {
        public PlanningRecord()
        {
        }
    }
}
