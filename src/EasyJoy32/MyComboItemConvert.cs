/*
 * Builds an index-to-label Hashtable for a combo-box type converter from a comma-separated string
 * or a string array. It hands the table to the base class through myhash and keeps a selected
 * index in value.
 */
using System;
using System.Collections;

namespace EasyJoy32
{
    public class MyComboItemConvert : ComboBoxItemTypeConvert
    {

        Hashtable hash;
        public override void GetConvertHash()
        {
            myhash = hash;
        }

        public MyComboItemConvert(string str)
        {
            hash = new Hashtable();

            // Split keeps every piece in order, so "A,B" maps 0 to "A" and 1 to "B".
            string[] strings = str.Split(new char[] { ',' });
            for(int i = 0;i<strings.Length;i++)
            {
                hash.Add(i, strings[i]);
            }
            GetConvertHash();
            value = 0;
        }


        public MyComboItemConvert(string[] str)
        {
            hash = new Hashtable();

            for (int i = 0; i < str.Length; i++)
            {
                hash.Add(i, str[i]);
            }
            GetConvertHash();
            value = 0;
        }

        public int value { get; set; }

        public MyComboItemConvert(string str, int s)
        {



            hash = new Hashtable();

            string[] strings = str.Split(new char[] { ',' });
            for (int i = 0; i < strings.Length; i++)
            {
                hash.Add(i, strings[i]);
            }
            GetConvertHash();
            // s is stored as given, with no check against the number of labels.
            value = s;
        }

    }
}
