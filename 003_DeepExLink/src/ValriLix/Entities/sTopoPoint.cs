/*
 * Survey point with 3D coordinates, a name, a code, a handle and flags. The constructors default
 * isHT to true and isStation to false, and the 2D constructor sets z to 0.
 */
namespace ValriLix.Entities 
{
    public class sTopoPoint : sVector3
    {
        public long Handle;
        public string Name { get; set; }
        public string pcode { get; set; }
        public bool isHT { get; set; }
        public bool isStation { get;set; }    // εφόσον 1=true 0=false
        public string TimeStamp {get;set; }
        public sTopoPoint()
        {
            isHT = true;
            isStation = false;
        }
        public sTopoPoint( sVector3 vert)
        {
            this.x = vert.x;
            this.y = vert.y; 
            this.z = vert.z; 
            this.isHT = true;
            isStation = false;
        }
        public sTopoPoint(sVector2 vert)
        {
            this.x = vert.x;
            this.y = vert.y;
            this.z = 0;
            this.isHT = true;
            isStation = false;
        }
        public sTopoPoint GetClone()
        {
            // Memberwise copy, so it keeps the runtime type and every field, including Handle.
            var t = (sTopoPoint)this.MemberwiseClone();
            return t;
        }
        public void importVertex(sVector3 pp)
        {
            // Clears Name but keeps Handle, pcode and the flags.
            Name = "";
            this.x = pp.x;
            this.y = pp.y;
            this.z = pp.z;
        }
        
    }
}
