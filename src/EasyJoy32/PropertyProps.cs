/*
 * Exposes a list of PropertyProp entries to designer tools as if each entry were a property of one
 * object. Most ICustomTypeDescriptor members return the default metadata for the list object
 * itself. GetProperties with an attribute filter wraps each Browsable entry in a
 * PropertyPropDescriptor, and GetPropertyOwner points every descriptor back to this list. ToString
 * gives an indexed dump of the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text;
using System.ComponentModel;

namespace EasyJoy32
{

    public class PropertyProps : List<PropertyProp>, ICustomTypeDescriptor
    {
        /// <summary>
        /// Passing true makes TypeDescriptor ignore this class's own ICustomTypeDescriptor, so it
        /// does not call back into these methods.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Entries whose Browsable is false get no descriptor and stay hidden. Order follows the
        /// list, and the attributes array reaches each descriptor unchanged. An empty list yields
        /// an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            //Create a collection object to hold property descriptors
            ArrayList properties = new ArrayList();

            //Iterate the list of properties
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Browsable)
                {
                    //Create a property descriptor for the browsable item and add to the property descriptor collection
                    PropertyPropDescriptor pd = new PropertyPropDescriptor(this[i], attributes);
                    properties.Add(pd);
                }
            }

            //return the property descriptor collection
            return new PropertyDescriptorCollection((PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor)));
        }

        /// <summary>
        /// Unlike the filtered overload, this returns the reflected properties of the list type
        /// itself, not the entries.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Writes one line per entry, e.g. "[0] " followed by that entry's ToString and a newline.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.Count; i++)
            {
                sb.Append("[" + i + "] " + this[i].ToString() + Environment.NewLine);
            }
            return sb.ToString();
        }
    }

}
