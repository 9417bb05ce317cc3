/*
 * One dated timeline entry: TimeLine sorts and windows on TimeStamp, matches object queries on
 * ObjectReference, and its active filters read State.IsActive.
 */
using System;

namespace DeepEx2.TimeEvents
{
    public class ConstructionTimeEvent
    {
        public string Tag;
        public int ObjectType;
        public string ObjectReference;
        public DateTime TimeStamp;
        public ConstructionEventState State = new ConstructionEventState();
        public bool UseStateTransform = false;
        public string Description;

        public int EventType;
        public int Phase;  
        
    }

}
