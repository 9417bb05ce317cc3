/*
 * Minimal contract for timeline items: a tag and an ObjectType code.
 */
namespace DeepEx2.TimeEvents
{
    public interface TimeEvent
    {
        string GetTag();

        int GetObjectType();

    }
}
