/*
 * Holds a double-precision x, y, z point. ToString prints it as (x, y, z), and the parameterless
 * constructor leaves all three at zero.
 */
using UnityEngine;

namespace newTransform
{
    public class Vector3{
        public double x;
        public double y;
        public double z;
        public Vector3(){}
        public Vector3(double x,double y,double z){
            this.x=x;
            this.y=y;
            this.z=z;
        }
        public override string ToString(){
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }
}
