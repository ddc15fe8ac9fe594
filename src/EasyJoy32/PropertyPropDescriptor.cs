/*
 * Wraps one PropertyProp so a property grid can show it as a property of PropertyProps. The row
 * supplies the name, category, description, read-only flag, type and converter. GetValue and
 * SetValue read and write the row's own Value, so an edit in the grid lands in the PropertyProp
 * itself. Values cannot be reset, and ShouldSerializeValue is always false, so the grid never
 * shows a value as changed from a default.
 */
using System;
using System.ComponentModel;

namespace EasyJoy32
{
    /// <summary>
    /// Shows one PropertyProp as a property of PropertyProps, and reads and writes the row's value.
    /// </summary>
    public class PropertyPropDescriptor : PropertyDescriptor
    {
        private PropertyProp prop;

        public PropertyPropDescriptor(PropertyProp _prop, Attribute[] attrs) : base(_prop.Name, attrs)
        {
            prop = _prop;
        }

        public int ID
        {
            get
            {
                return prop.ID;
            }
        }

        public override string Category
        {
            get
            {
                return prop.Category;
            }
        }

        public override string Description
        {
            get
            {
                return prop.Description;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return prop.ReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return prop.Type;
            }
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(PropertyProps);
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                return prop.Converter ?? base.Converter;
            }
        }

        /// <summary>
        /// component is ignored because the value lives in prop, so every PropertyProps object
        /// would show this row's value.
        /// </summary>
        public override object GetValue(object component)
        {
            return prop.Value;
        }

        public override void SetValue(object component, object value)
        {
            prop.Value = value;
        }

        /// <summary>
        /// Returning false stops the grid from offering Reset, which is why ResetValue can stay
        /// empty.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
