/*
 * Carries the item filters, period and options of a product material cost run as settable
 * properties with only the language defaults: unset codes are null, flags are false, dates are
 * DateTime.MinValue and PhaseCount is 0.
 */
using System;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Ürün malzeme maliyeti çalıştırma parametreleri
    /// </summary>
    public class GenerateProductMaterialCostsParam
    {
        public string ItemCode { get; set; }
        public string GroupCode { get; set; }
        public string Code1 { get; set; }
        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public string Code4 { get; set; }
        public string Code5 { get; set; }
        public bool IncludingBranches { get; set; }
        public string SQLWhereClause { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool EvaluateSalesReturnsUsingThisPeriodAveragePrice { get; set; }
        public int PhaseCount { get; set; }
    }
}
