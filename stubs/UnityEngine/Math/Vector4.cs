// Engine stand-in: Vector4, a plain four-float value.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
        }

        /// <summary>
        /// This stub has only exact Equals. It has no == or arithmetic, unlike Unity's Vector4.
        /// </summary>
        public override bool Equals(object other)
        {
            if (!(other is Vector4)) return false;
            Vector4 v = (Vector4)other;
            return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z) && w.Equals(v.w);
        }

        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }

        public override string ToString()
        {
            return "(" + MathText.Num(x, "F1") + ", " + MathText.Num(y, "F1") + ", " + MathText.Num(z, "F1") + ", " + MathText.Num(w, "F1") + ")";
        }
    }
}
