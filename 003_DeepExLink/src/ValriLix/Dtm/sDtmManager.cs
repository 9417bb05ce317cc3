/*
 * Declares the sDtmManager class, which has no members.
 */
namespace ValriLix.Dtm
{
    public class sDtmManager
    {
    }
}
