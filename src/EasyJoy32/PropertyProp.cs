using System;
using System.ComponentModel;

namespace EasyJoy32
{
    /// <summary>
    /// One row of the property grid: the ID tells propertyGrid1_PropertyValueChanged which setting
    /// was edited.
    /// </summary>
    public class PropertyProp
    {
        public PropertyProp(int id, string category, bool readOnly, string name, object value, Type type, TypeConverter converter, string description)
        {
            ID = id;
            Category = category;
            ReadOnly = readOnly;
            Name = name;
            Value = value;
            Type = type;
            Converter = converter;
            Description = description;
        }

        public int ID { get; private set; }

        public string Category { get; private set; }

        public bool ReadOnly { get; private set; }

        public string Name { get; private set; }

        public object Value { get; set; }

        public Type Type { get; private set; }

        /// <summary>
        /// null for rows that use the converter of their type.
        /// </summary>
        public TypeConverter Converter { get; private set; }

        public string Description { get; private set; }

        public bool Browsable
        {
            get
            {
                return true;
            }
        }
    }
}
