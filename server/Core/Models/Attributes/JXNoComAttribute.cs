using System;

namespace NetOpenX.Rest.Core.Models.Attributes
{
    /// <summary>
    /// A model property that ToCom and ToComUpdated leave out: the business code writes it to the
    /// engine object by its own rules.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JXNoComAttribute : Attribute
    {
    }
}
