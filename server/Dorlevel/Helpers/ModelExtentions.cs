using System;
using System.Data;
using System.Reflection;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;

namespace NetOpenX.Rest.Dorlevel.Helpers
{
    /// <summary>
    /// Copies a model's properties from and to a database row or an engine object of the same
    /// property names, converting nullable, enum (by number), date and numeric values.
    /// </summary>
    public static class ModelExtentions
    {
        private static readonly object Unconvertible = new object();

        /// <summary>
        /// Fills the model from a DataRow's columns or from an engine object's properties.
        /// </summary>
        public static void ToJson(this IModel model, object source)
        {
            DataRow row = source as DataRow;
            foreach (PropertyInfo target in Writable(model))
            {
                if (row != null)
                {
                    if (row.Table.Columns.Contains(target.Name))
                        Set(model, target, row[target.Name]);
                    continue;
                }
                PropertyInfo property = source.GetType().GetProperty(target.Name);
                if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
                    Set(model, target, property.GetValue(source));
            }
        }

        /// <summary>
        /// Writes the model's values, leaving out the nulls and the [JXNoCom] members, to the engine
        /// object.
        /// </summary>
        public static void ToCom<TCom>(this IModel model, ref TCom target)
        {
            Write(model, target, false);
        }

        /// <summary>
        /// Writes to the engine object only the model's values that carry a value and differ from
        /// what it holds, leaving out the [JXNoCom] members.
        /// </summary>
        public static void ToComUpdated<TCom>(this IModel model, ref TCom target)
        {
            Write(model, target, true);
        }

        private static void Write(IModel model, object target, bool onlyChanged)
        {
            foreach (PropertyInfo source in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo property = target.GetType().GetProperty(source.Name);
                if (!source.CanRead || source.GetIndexParameters().Length > 0 || property == null || !property.CanWrite || source.IsDefined(typeof(JXNoComAttribute), true))
                    continue;
                object value = source.GetValue(model);
                if (value == null)
                    continue;
                object converted = Convert(value, property.PropertyType);
                if (converted == Unconvertible || onlyChanged && property.CanRead && Equals(property.GetValue(target), converted))
                    continue;
                property.SetValue(target, converted);
            }
        }

        private static PropertyInfo[] Writable(IModel model)
        {
            return Array.FindAll(model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance), p => p.CanWrite && p.GetIndexParameters().Length == 0);
        }

        private static void Set(IModel model, PropertyInfo target, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                if (!target.PropertyType.IsValueType || Nullable.GetUnderlyingType(target.PropertyType) != null)
                    target.SetValue(model, null);
                return;
            }
            object converted = Convert(value, target.PropertyType);
            if (converted != Unconvertible)
                target.SetValue(model, converted);
        }

        private static object Convert(object value, Type type)
        {
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain.IsInstanceOfType(value))
                return value;
            if (plain.IsEnum)
                return Enum.ToObject(plain, System.Convert.ToInt64(value));
            if (plain == typeof(DateTime) && value is double)
                return DateTime.FromOADate((double)value);
            if (value is Enum && plain != typeof(string))
                return System.Convert.ChangeType(System.Convert.ToInt64(value), plain);
            if (!(value is IConvertible) || !(typeof(IConvertible).IsAssignableFrom(plain)))
                return Unconvertible;
            return System.Convert.ChangeType(value, plain);
        }
    }
}
