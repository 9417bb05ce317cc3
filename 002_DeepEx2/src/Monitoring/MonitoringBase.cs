/*
 * Abstract base for displacement items on a timeline: it answers the TimeEvent interface with its
 * Tag and the fixed DISPLACEMENT_GENERIC object type.
 */
using DeepEx2.TimeEvents;
using DeepExLink;
using ValriLix;

namespace DeepEx2.Monitoring
{
    internal abstract class MonitoringBase:TimeEvent
    {
        public string Tag = " ";
        public TransformDx Transform;

        public string GetTag()
        {
            return Tag;
        }

        int TimeEvent.GetObjectType()
        {
            return ObjectType.DISPLACEMENT_GENERIC;
        }
    }
}
