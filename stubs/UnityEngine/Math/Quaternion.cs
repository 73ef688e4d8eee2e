// Engine stand-in: Quaternion, computed for real (Euler applies Z, then X, then Y; eulerAngles in [0, 360)).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // a * b rotates by b first, then by a.
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Rotates the point: v + 2w (q x v) + 2 q x (q x v), with q the vector part.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        // Equal when they describe (nearly) the same rotation.
        public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n <= 0f) return identity;
            float k = 1f / n;
            return new Quaternion(-q.x * k, -q.y * k, -q.z * k, q.w * k);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double len = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (len < 1e-12) return identity;
            double half = angle * (Math.PI / 180.0) * 0.5;
            double s = Math.Sin(half) / len;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        // Rotation by z degrees around Z, then x around X, then y around Y (all world axes).
        public static Quaternion Euler(float x, float y, float z)
        {
            const double k = Math.PI / 360.0;
            double sx = Math.Sin(x * k), cx = Math.Cos(x * k);
            double sy = Math.Sin(y * k), cy = Math.Cos(y * k);
            double sz = Math.Sin(z * k), cz = Math.Cos(z * k);
            // qy * qx * qz, expanded.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        // Angles (degrees, each in [0, 360)) such that Euler(result) is this rotation.
        public Vector3 eulerAngles
        {
            get
            {
                double qx = x, qy = y, qz = z, qw = w;
                double n = qx * qx + qy * qy + qz * qz + qw * qw;
                if (n <= 0.0) return Vector3.zero;
                double s = 2.0 / n;
                // Rotation matrix entries needed for R = Ry * Rx * Rz.
                double m12 = s * (qy * qz - qw * qx);   // -sin(x)
                double m02 = s * (qx * qz + qw * qy);   // sin(y) cos(x)
                double m22 = 1.0 - s * (qx * qx + qy * qy); // cos(y) cos(x)
                double m10 = s * (qx * qy + qw * qz);   // cos(x) sin(z)
                double m11 = 1.0 - s * (qx * qx + qz * qz); // cos(x) cos(z)
                double sinX = -m12;
                if (sinX > 1.0) sinX = 1.0;
                if (sinX < -1.0) sinX = -1.0;
                double ax, ay, az;
                if (Math.Abs(sinX) < 0.999999)
                {
                    ax = Math.Asin(sinX);
                    ay = Math.Atan2(m02, m22);
                    az = Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: only y +- z is defined; put it all in y.
                    double m00 = 1.0 - s * (qy * qy + qz * qz);
                    double m20 = s * (qx * qz - qw * qy);
                    ax = sinX > 0 ? Math.PI / 2.0 : -Math.PI / 2.0;
                    ay = Math.Atan2(-m20, m00);
                    az = 0.0;
                }
                const double r2d = 180.0 / Math.PI;
                return new Vector3(Wrap360(ax * r2d), Wrap360(ay * r2d), Wrap360(az * r2d));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float Wrap360(double deg)
        {
            double d = deg % 360.0;
            if (d < 0.0) d += 360.0;
            float f = (float)d;
            if (f >= 360f || f == 0f) f = 0f; // also turns -0 into 0
            return f;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        // Turns +Z onto forward and +Y as near to upwards as can be.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            // A zero forward gives identity here with no log, while the engine also logs that the
            // look rotation viewing vector is zero.
            if (f.sqrMagnitude < 1e-10f) return identity;
            Vector3 r = Vector3.Cross(upwards, f);
            float rm = r.magnitude;
            if (rm < 1e-6f) return FromTo(Vector3.forward, f);
            r = r / rm;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        // The rotation whose matrix has columns r, u, f (orthonormal, left-handed like X, Y, Z).
        private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            double m00 = r.x, m10 = r.y, m20 = r.z;
            double m01 = u.x, m11 = u.y, m21 = u.z;
            double m02 = f.x, m12 = f.y, m22 = f.z;
            double trace = m00 + m11 + m22;
            double qx, qy, qz, qw;
            if (trace > 0.0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s;
                qx = (m21 - m12) / s;
                qy = (m02 - m20) / s;
                qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s;
                qx = 0.25 * s;
                qy = (m01 + m10) / s;
                qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s;
                qx = (m01 + m10) / s;
                qy = 0.25 * s;
                qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s;
                qx = (m02 + m20) / s;
                qy = (m12 + m21) / s;
                qz = 0.25 * s;
            }
            return Normalized(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        // Shortest-arc rotation turning the direction fromDirection onto toDirection (identity for a zero vector).
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 a = fromDirection.normalized, b = toDirection.normalized;
            if (a.sqrMagnitude < 0.5f || b.sqrMagnitude < 0.5f) return identity;
            return FromTo(a, b);
        }

        // Shortest-arc rotation from unit vector a to unit vector b.
        private static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            float d = Vector3.Dot(a, b);
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
                return AngleAxis(180f, axis);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        private static Quaternion Normalized(Quaternion q)
        {
            double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            if (n < 1e-12) return identity;
            return new Quaternion((float)(q.x / n), (float)(q.y / n), (float)(q.z / n), (float)(q.w / n));
        }

        // Angle in degrees of the rotation taking a to b.
        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
            if (d > 0.999999f) return 0f;
            return (float)(Math.Acos(d) * 2.0 * (180.0 / Math.PI));
        }

        // Normalized linear blend along the shorter way round; t clamped to [0, 1].
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            return Normalized(new Quaternion(
                a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
        }

        // Constant-speed blend along the shorter arc; t clamped to [0, 1].
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpRaw(a, b, Mathf.Clamp01(t));
        }

        private static Quaternion SlerpRaw(Quaternion a, Quaternion b, float t)
        {
            double c = Dot(a, b);
            double sign = 1.0;
            if (c < 0.0) { c = -c; sign = -1.0; }
            double wa, wb;
            if (c > 0.9999)
            {
                wa = 1.0 - t;
                wb = t;
            }
            else
            {
                double theta = Math.Acos(c);
                double sinTheta = Math.Sin(theta);
                wa = Math.Sin((1.0 - t) * theta) / sinTheta;
                wb = Math.Sin(t * theta) / sinTheta;
            }
            wb *= sign;
            return Normalized(new Quaternion(
                (float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb),
                (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb)));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f) return to;
            return SlerpRaw(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion)) return false;
            Quaternion q = (Quaternion)other;
            return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        }

        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }

        public override string ToString()
        {
            return "(" + MathText.Num(x, "F1") + ", " + MathText.Num(y, "F1") + ", " + MathText.Num(z, "F1") + ", " + MathText.Num(w, "F1") + ")";
        }
    }
}
