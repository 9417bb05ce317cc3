/*
 * Holds a breakline as a list of 2D vertices plus a closed flag.
 */
using System.Collections.Generic;
using ValriLix.Entities;
namespace ValriLix.Dtm
{
    public class sBreakline
    {
        public List<sVector2> Polyline; // list by polyline vertices. 
        public bool isClosed ;
    }
}
