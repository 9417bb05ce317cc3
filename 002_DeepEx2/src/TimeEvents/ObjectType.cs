/*
 * Integer object-kind codes; DISPLACEMENT_GENERIC (20) marks monitoring readings in MonitoringBase
 * and in TopoMeasurementSet's timeline events.
 */
namespace DeepEx2.TimeEvents
{
    public static class ObjectType
    {
        public const int WALL = 0;
        public const int SUPPORT = 1;
        public const int WALE = 2;
        public const int STRUT = 3;
        public const int ANCHOR = 4;
        public const int WALLSEGMENT = 5;
        public const int WALLITEM = 6;
        public const int DISPLACEMENT_GENERIC = 20;
    }
}
