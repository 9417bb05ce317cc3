/*
 * Per-event flags and a transform; TimeLine's onlyActive queries filter on IsActive.
 */
using DeepExLink;

namespace DeepEx2.TimeEvents
{
    public class ConstructionEventState
    {
        public bool IsEnabled;
        public bool IsActive;
        public TransformDx Transform = new TransformDx();
    }
}
