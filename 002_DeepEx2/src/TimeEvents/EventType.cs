/*
 * Integer event codes from 0 to 5, kept as plain constants rather than an enum.
 */
namespace DeepEx2.TimeEvents
{
    public static class EventType
    {
        public const int INACTIVE = 0;
        public const int ACTIVE = 1;
        public const int DRILLED = 2;
        public const int REINFORCEMENT_INSTALLED = 3;
        public const int PRESTRESSED = 4;
        public const int CONCRETED = 5;

    }
}
