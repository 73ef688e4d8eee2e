// Engine stand-in: Matrix4x4, computed for real (column vectors: M * p, translation in column 3).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        // mRC = row R, column C; declared column by column as in the engine.
        public float m00;
        public float m10;
        public float m20;
        public float m30;
        public float m01;
        public float m11;
        public float m21;
        public float m31;
        public float m02;
        public float m12;
        public float m22;
        public float m32;
        public float m03;
        public float m13;
        public float m23;
        public float m33;

        public float this[int row, int column]
        {
            get
            {
                // Here a row or column outside 0..3 throws even when row + column * 4 falls in
                // 0..15. Unity checks only that combined index, so [4, 0] reads m01 there instead
                // of throwing.
                if (row < 0 || row > 3 || column < 0 || column > 3) throw new IndexOutOfRangeException("Invalid matrix index!");
                switch (row + column * 4)
                {
                    case 0: return m00;
                    case 1: return m10;
                    case 2: return m20;
                    case 3: return m30;
                    case 4: return m01;
                    case 5: return m11;
                    case 6: return m21;
                    case 7: return m31;
                    case 8: return m02;
                    case 9: return m12;
                    case 10: return m22;
                    case 11: return m32;
                    case 12: return m03;
                    case 13: return m13;
                    case 14: return m23;
                    case 15: return m33;
                }
                throw new IndexOutOfRangeException("Invalid matrix index!");
            }
            set
            {
                if (row < 0 || row > 3 || column < 0 || column > 3) throw new IndexOutOfRangeException("Invalid matrix index!");
                switch (row + column * 4)
                {
                    case 0: m00 = value; break;
                    case 1: m10 = value; break;
                    case 2: m20 = value; break;
                    case 3: m30 = value; break;
                    case 4: m01 = value; break;
                    case 5: m11 = value; break;
                    case 6: m21 = value; break;
                    case 7: m31 = value; break;
                    case 8: m02 = value; break;
                    case 9: m12 = value; break;
                    case 10: m22 = value; break;
                    case 11: m32 = value; break;
                    case 12: m03 = value; break;
                    case 13: m13 = value; break;
                    case 14: m23 = value; break;
                    case 15: m33 = value; break;
                }
            }
        }

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f; m.m11 = 1f; m.m22 = 1f; m.m33 = 1f;
                return m;
            }
        }

        // Translation * Rotation * Scale: scales, then rotates, then moves.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 cx = q * new Vector3(s.x, 0f, 0f);
            Vector3 cy = q * new Vector3(0f, s.y, 0f);
            Vector3 cz = q * new Vector3(0f, 0f, s.z);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = cx.x; m.m10 = cx.y; m.m20 = cx.z;
            m.m01 = cy.x; m.m11 = cy.y; m.m21 = cy.z;
            m.m02 = cz.x; m.m12 = cz.y; m.m22 = cz.z;
            m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 4; i++)
            {
                float a0 = a[i, 0], a1 = a[i, 1], a2 = a[i, 2], a3 = a[i, 3];
                for (int j = 0; j < 4; j++)
                    r[i, j] = a0 * b[0, j] + a1 * b[1, j] + a2 * b[2, j] + a3 * b[3, j];
            }
            return r;
        }

        // Full projective transform of a point (divides by w).
        public Vector3 MultiplyPoint(Vector3 p)
        {
            float px = m00 * p.x + m01 * p.y + m02 * p.z + m03;
            float py = m10 * p.x + m11 * p.y + m12 * p.z + m13;
            float pz = m20 * p.x + m21 * p.y + m22 * p.z + m23;
            float pw = m30 * p.x + m31 * p.y + m32 * p.z + m33;
            float k = 1f / pw;
            return new Vector3(px * k, py * k, pz * k);
        }

        // Affine transform of a point (ignores the bottom row).
        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(
                m00 * p.x + m01 * p.y + m02 * p.z + m03,
                m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }

        // Transform of a direction (no translation).
        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }

        // General inverse by Gauss-Jordan elimination with partial pivoting, in double precision.
        // A singular matrix gives the zero matrix, as in the engine.
        public Matrix4x4 inverse
        {
            get
            {
                double[,] a = new double[4, 8];
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++) a[i, j] = this[i, j];
                    a[i, 4 + i] = 1.0;
                }
                for (int col = 0; col < 4; col++)
                {
                    int pivot = col;
                    double best = Math.Abs(a[col, col]);
                    for (int i = col + 1; i < 4; i++)
                    {
                        double v = Math.Abs(a[i, col]);
                        if (v > best) { best = v; pivot = i; }
                    }
                    if (best < 1e-30) return new Matrix4x4();
                    if (pivot != col)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                        }
                    }
                    double inv = 1.0 / a[col, col];
                    for (int j = 0; j < 8; j++) a[col, j] *= inv;
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == col) continue;
                        double f = a[i, col];
                        if (f == 0.0) continue;
                        for (int j = 0; j < 8; j++) a[i, j] -= f * a[col, j];
                    }
                }
                Matrix4x4 r = new Matrix4x4();
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        r[i, j] = (float)a[i, 4 + j];
                return r;
            }
        }

        public override bool Equals(object other)
        {
            if (!(other is Matrix4x4)) return false;
            Matrix4x4 o = (Matrix4x4)other;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    if (!this[i, j].Equals(o[i, j])) return false;
            return true;
        }

        public override int GetHashCode()
        {
            HashCode h = new HashCode();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    h.Add(this[i, j]);
            return h.ToHashCode();
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    sb.Append(MathText.Num(this[i, j], "F5"));
                    sb.Append(j < 3 ? "\t" : "\n");
                }
            }
            return sb.ToString();
        }
    }
}
