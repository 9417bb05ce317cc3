/*
 * Holds construction events ordered by TimeStamp and answers time-window queries over them. Both
 * add methods re-sort the whole list after appending, and GetLastEventBeforeTime and the first and
 * last accessors rely on that order. Every window query scans all events linearly and treats both
 * bounds as inclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepEx2.TimeEvents
{
    public class TimeLine
    {
        public string Name = " ";
        public string Tag = " ";

        /// <summary>
        /// Public, so items added or changed directly skip the sort that the add methods keep.
        /// </summary>
        public List<ConstructionTimeEvent> TimeEvents = new List<ConstructionTimeEvent>();

        

        private void SortListByDate()
        {
            // List.Sort is not stable, so events sharing a timestamp may change their relative
            // order on any add.
            TimeEvents.Sort((x, y) => x.TimeStamp.CompareTo(y.TimeStamp));
        }

        public void AddEvent(ConstructionTimeEvent evnt)
        {
            TimeEvents.Add(evnt);
            SortListByDate();
        }

        public void AddEventsList(List<ConstructionTimeEvent> evnts)
        {
            TimeEvents.AddRange(evnts);
            SortListByDate();
        }

        public List<ConstructionTimeEvent> GetEventsBetweenTime(DateTime startTime, DateTime endTime, bool onlyActive)
        {
            List<ConstructionTimeEvent> events = new List<ConstructionTimeEvent>();

            foreach (ConstructionTimeEvent evnt in TimeEvents)
            {
                // Both ends inclusive: a window from 8:00 to 9:00 keeps readings at exactly 8:00
                // and 9:00, and a start later than the end gives an empty list.
                if (startTime <= evnt.TimeStamp && evnt.TimeStamp <= endTime)
                {
                    if (onlyActive)
                    {
                        if (evnt.State.IsActive)
                        {
                            events.Add(evnt);
                        }
                    }
                    else
                    {
                        events.Add(evnt);
                    }

                }
            }
            return events;
        }

        /// <summary>
        /// Getlastevent in time, aka last event in the list that has a timestamp smaller than the endTime
        /// </summary>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public ConstructionTimeEvent GetLastEventBeforeTime(DateTime endTime, bool onlyActive)
        {
            ConstructionTimeEvent lastEvnt = null;
            foreach (ConstructionTimeEvent evnt in TimeEvents)
            {
                // An event exactly at endTime counts; the first later event ends the scan, which
                // holds only because the list is time-sorted. With onlyActive, inactive events are
                // passed over, so the result is the last active one.
                if (evnt.TimeStamp <= endTime)
                {
                    if (onlyActive)
                    {
                        if (evnt.State.IsActive)
                        {
                            lastEvnt = evnt;
                        }
                    }
                    else
                    {
                        lastEvnt = evnt;
                    }
                }
                else
                {
                    return lastEvnt;
                }
            }
            return lastEvnt;
        }

        public List<ConstructionTimeEvent> GetEventsByObject(DateTime startTime, DateTime endTime, string objectTag)
        {
            List<ConstructionTimeEvent> events = new List<ConstructionTimeEvent>();

            foreach (ConstructionTimeEvent evnt in TimeEvents)
            {
                if (startTime <= evnt.TimeStamp && evnt.TimeStamp <= endTime)
                {
                    // Plain string equality, so a null objectTag matches events whose
                    // ObjectReference was never set.
                    if (evnt.ObjectReference == objectTag)
                    {
                        events.Add(evnt);
                    }
                }
            }

            return events;
        }

        public static ConstructionTimeEvent GetLastEvent(List<ConstructionTimeEvent> eventList)
        {
            // Null on an empty list; otherwise the last item, which is the latest event for a
            // sorted TimeEvents.
            if (eventList.Count > 0)
            {
                return eventList[eventList.Count - 1];
            }
            else
            {
                return null;
            }
        }

        public ConstructionTimeEvent GetLastEvent()
        {
            return GetLastEvent(TimeEvents);
        }

        public static ConstructionTimeEvent GetFirstEvent(List<ConstructionTimeEvent> eventList)
        {
            // Null on an empty list; TopoMeasurementSet relies on this to leave its baseline
            // unchanged.
            if (eventList.Count > 0)
            {
                return eventList[0];
            }
            else
            {
                return null;
            }
        }

        public ConstructionTimeEvent GetFirstEvent()
        {
            return GetFirstEvent(TimeEvents);
        }

        public List<ConstructionTimeEvent> GetEventsByObjectList(DateTime startTime, DateTime endTime, List<string> objectTags)
        {
            List<ConstructionTimeEvent> events = new List<ConstructionTimeEvent>();

            foreach (ConstructionTimeEvent evnt in TimeEvents)
            {
                if (startTime <= evnt.TimeStamp && evnt.TimeStamp <= endTime)
                {
                    // List.Contains uses default equality, so a null entry in objectTags matches
                    // events without an ObjectReference.
                    if (objectTags.Contains(evnt.ObjectReference))
                    {
                        events.Add(evnt);
                    }
                }
            }

            return events;
        }

        
    }
}
