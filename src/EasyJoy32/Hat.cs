/*
 * Holds a hat switch's name and last state, which is 8 until input arrives, plus two drawing
 * radii.
 */
using System;

namespace EasyJoy32
{
    [Serializable]
    public class Hat
    {
        public const float Radius = 40;
        public const float stateRadius = 20;
        public string name;
        public byte State = 8;

        public Hat(string _name) {
            name = _name;
        }
    }
}
