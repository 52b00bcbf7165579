// Stand-in for Unity's Quaternion: a plain rotation quaternion with the members the scripts call.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        // Dot product above which two rotations count as equal for == (same tolerance Unity uses).
        private const float EqualityDot = 0.999999f;

        private const double DegreesToRadians = Math.PI / 180.0;
        private const double RadiansToDegrees = 180.0 / Math.PI;

        // When |sin(pitch)| is above this the X rotation is treated as exactly +-90 degrees
        // (gimbal lock): Z is reported as 0 and the whole yaw goes into Y.
        private const double GimbalLockSin = 0.999999;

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

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Rotation in degrees; as in Unity it turns about Z first, then X, then Y (q = qY * qX * qZ).
        public static Quaternion Euler(float x, float y, float z)
        {
            double halfX = x * DegreesToRadians * 0.5;
            double halfY = y * DegreesToRadians * 0.5;
            double halfZ = z * DegreesToRadians * 0.5;
            double sx = Math.Sin(halfX);
            double cx = Math.Cos(halfX);
            double sy = Math.Sin(halfY);
            double cy = Math.Cos(halfY);
            double sz = Math.Sin(halfZ);
            double cz = Math.Cos(halfZ);

            // Expanded form of qY * qX * qZ.
            return new Quaternion(
                (float)(sx * cy * cz + cx * sy * sz),
                (float)(cx * sy * cz - sx * cy * sz),
                (float)(cx * cy * sz - sx * sy * cz),
                (float)(cx * cy * cz + sx * sy * sz));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        // Angles in degrees, each in [0, 360), for the Z-then-X-then-Y order used by Euler.
        public Vector3 eulerAngles
        {
            get
            {
                double qx = x;
                double qy = y;
                double qz = z;
                double qw = w;
                double lengthSquared = qx * qx + qy * qy + qz * qz + qw * qw;
                if (lengthSquared == 0.0)
                {
                    return Vector3.zero;
                }
                double s = 2.0 / lengthSquared;

                // Rotation matrix entries needed (row, column), for R = Ry * Rx * Rz:
                // m12 = -sin(X), m02 = sin(Y)cos(X), m22 = cos(Y)cos(X), m10 = cos(X)sin(Z), m11 = cos(X)cos(Z).
                double m00 = 1.0 - s * (qy * qy + qz * qz);
                double m02 = s * (qx * qz + qw * qy);
                double m10 = s * (qx * qy + qw * qz);
                double m11 = 1.0 - s * (qx * qx + qz * qz);
                double m12 = s * (qy * qz - qw * qx);
                double m20 = s * (qx * qz - qw * qy);
                double m22 = 1.0 - s * (qx * qx + qy * qy);

                double sinX = -m12;
                double angleX;
                double angleY;
                double angleZ;
                if (sinX >= GimbalLockSin || sinX <= -GimbalLockSin)
                {
                    angleX = sinX > 0.0 ? Math.PI * 0.5 : -Math.PI * 0.5;
                    angleY = Math.Atan2(-m20, m00);
                    angleZ = 0.0;
                }
                else
                {
                    angleX = Math.Asin(sinX);
                    angleY = Math.Atan2(m02, m22);
                    angleZ = Math.Atan2(m10, m11);
                }

                return new Vector3(
                    WrapDegrees(angleX * RadiansToDegrees),
                    WrapDegrees(angleY * RadiansToDegrees),
                    WrapDegrees(angleZ * RadiansToDegrees));
            }
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            float lengthSquared = Dot(rotation, rotation);
            if (lengthSquared == 0f)
            {
                return rotation;
            }
            float inv = 1f / lengthSquared;
            return new Quaternion(-rotation.x * inv, -rotation.y * inv, -rotation.z * inv, rotation.w * inv);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        // Componentwise blend along the shorter arc, renormalized; t is clamped to [0, 1].
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            Quaternion blended = new Quaternion(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t,
                a.w + (b.w - a.w) * t);
            float length = (float)Math.Sqrt(Dot(blended, blended));
            if (length < float.Epsilon)
            {
                return identity;
            }
            return new Quaternion(blended.x / length, blended.y / length, blended.z / length, blended.w / length);
        }

        // Hamilton product: the result applies rhs first, then lhs.
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        // Rotates the point by the (unit) rotation.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            // v' = v + w * t + u x t, where u is the vector part and t = 2 (u x v).
            float tx = 2f * (rotation.y * point.z - rotation.z * point.y);
            float ty = 2f * (rotation.z * point.x - rotation.x * point.z);
            float tz = 2f * (rotation.x * point.y - rotation.y * point.x);
            return new Vector3(
                point.x + rotation.w * tx + (rotation.y * tz - rotation.z * ty),
                point.y + rotation.w * ty + (rotation.z * tx - rotation.x * tz),
                point.z + rotation.w * tz + (rotation.x * ty - rotation.y * tx));
        }

        public static bool operator ==(Quaternion a, Quaternion b)
        {
            return Dot(a, b) > EqualityDot;
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        private static float WrapDegrees(double degrees)
        {
            double wrapped = degrees % 360.0;
            if (wrapped < 0.0)
            {
                wrapped += 360.0;
            }
            float result = (float)wrapped;
            // Values a hair below 360 round up to 360 as floats; also turns -0 into 0.
            if (result >= 360f || result == 0f)
            {
                result = 0f;
            }
            return result;
        }
    }
}
