using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace EasyJoy32
{
    /// <summary>
    /// Offers the texts of myhash (int key to text) as an exclusive drop-down: a chosen text
    /// converts to its int key, and an int value shows as its text.
    /// </summary>
    public abstract class ComboBoxItemTypeConvert : TypeConverter
    {
        public Hashtable myhash = null;

        /// <summary>
        /// Derived classes fill myhash here.
        /// </summary>
        public abstract void GetConvertHash();

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Hashtable keys come out in no fixed order, so the options are sorted by key.
            int[] keys = new int[myhash.Count];
            myhash.Keys.CopyTo(keys, 0);
            Array.Sort(keys);
            return new StandardValuesCollection(keys);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // A double-click on the row hands back the next standard value, an int key.
            return sourceType == typeof(string) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is int && myhash.ContainsKey(value))
            {
                return value;
            }
            if (value is string)
            {
                foreach (DictionaryEntry entry in myhash)
                {
                    if (entry.Value.Equals(value))
                    {
                        return entry.Key;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int && myhash.ContainsKey(value))
            {
                return myhash[value];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
