using System;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Utils.Json;

namespace NetOpenX.Rest.Model.Custom
{
    /// <summary>
    /// Picks one document: its type, number and customer.
    /// </summary>
    public class ItemSlipsParam
    {
        public JTFaturaTip DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string CustomerCode { get; set; }
        public bool Use64BitService { get; set; }

        /// <summary>
        /// Reads an Id of the layout "type;number;customer"; the type by its name or number.
        /// </summary>
        public void SetParam(string[] parts)
        {
            DocumentType = (JTFaturaTip)Enum.Parse(typeof(JTFaturaTip), parts[0]);
            DocumentNumber = parts[1];
            CustomerCode = parts[2];
        }
    }

    /// <summary>
    /// A document and a code: the series of a new number, the number to increment or the design
    /// of the HTML view.
    /// </summary>
    public class ItemSlipsCodeParam
    {
        public JTFaturaTip DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string CustomerCode { get; set; }
        public string Code { get; set; }
        public bool Use64BitService { get; set; }

        public string Serialize()
        {
            return JSonSerializer<ItemSlipsCodeParam>.Serialize(this);
        }
    }
}
