// Stand-in for the Unity engine's value types and static helpers: Vector3, Quaternion, Mathf,
// Time and Debug, with Unity's conventions (left-handed, y up, z forward, degrees).
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// Supplies Unity-shaped vector and quaternion arithmetic, angle helpers, timing fields and
/// logging, and converts between rotations and Euler angles in degrees.
/// </summary>
public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    public static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator -(Vector3 a)
    {
        return new Vector3(-a.x, -a.y, -a.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static Vector3 operator /(Vector3 a, float d)
    {
        return new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public override string ToString()
    {
        return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")";
    }
}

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

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    static Quaternion AngleAxis(double degrees, Vector3 axis)
    {
        double half = degrees * Math.PI / 360;
        float sin = (float)Math.Sin(half);
        return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
    }

    // Applied z, then x, then y, as in Unity.
    public static Quaternion Euler(float x, float y, float z)
    {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public Vector3 eulerAngles
    {
        get
        {
            double sinX = 2.0 * (w * x - y * z);
            if (Math.Abs(sinX) > 0.99999)
                return new Vector3(Wrap(Math.Sign(sinX) * 90), Wrap(Degrees(Math.Atan2(2.0 * (w * y - x * z), 1 - 2.0 * (y * y + z * z)))), 0);
            return new Vector3(Wrap(Degrees(Math.Asin(sinX))), Wrap(Degrees(Math.Atan2(2.0 * (w * y + x * z), 1 - 2.0 * (x * x + y * y)))), Wrap(Degrees(Math.Atan2(2.0 * (w * z + x * y), 1 - 2.0 * (x * x + z * z)))));
        }
    }

    static double Degrees(double radians)
    {
        return radians * 180 / Math.PI;
    }

    // Reads an angle back in [0, 360).
    static float Wrap(double degrees)
    {
        double wrapped = degrees % 360;
        if (wrapped < 0)
            wrapped += 360;
        float angle = (float)wrapped;
        return angle >= 360 ? 0 : angle;
    }

    public static Quaternion LookRotation(Vector3 forward)
    {
        double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
        return Euler((float)Degrees(Math.Atan2(-forward.y, flat)), (float)Degrees(Math.Atan2(forward.x, forward.z)), 0);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Math.Max(0, Math.Min(1, t));
        double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        double sign = dot < 0 ? -1 : 1;
        dot = Math.Abs(dot);
        double weightA = 1 - t;
        double weightB = t;
        if (dot < 0.9999)
        {
            double angle = Math.Acos(dot);
            weightA = Math.Sin((1 - t) * angle) / Math.Sin(angle);
            weightB = Math.Sin(t * angle) / Math.Sin(angle);
        }
        weightB *= sign;
        double qx = weightA * a.x + weightB * b.x;
        double qy = weightA * a.y + weightB * b.y;
        double qz = weightA * a.z + weightB * b.z;
        double qw = weightA * a.w + weightB * b.w;
        double length = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
        return new Quaternion((float)(qx / length), (float)(qy / length), (float)(qz / length), (float)(qw / length));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 axis = new Vector3(q.x, q.y, q.z);
        Vector3 twice = Vector3.Cross(axis, v) * 2;
        return v + twice * q.w + Vector3.Cross(axis, twice);
    }
}

public static class Mathf
{
    public static float Floor(float f)
    {
        return (float)Math.Floor(f);
    }

    public static float LerpAngle(float a, float b, float t)
    {
        float delta = (b - a) % 360;
        if (delta < 0)
            delta += 360;
        if (delta > 180)
            delta -= 360;
        return a + delta * Math.Max(0, Math.Min(1, t));
    }

    public static float MoveTowards(float current, float target, float maxDelta)
    {
        if (Math.Abs(target - current) <= maxDelta)
            return target;
        return current + Math.Sign(target - current) * maxDelta;
    }
}

public static class Time
{
    /// <summary>
    /// Starts at a fixed 0.02 seconds and changes only when assigned, unlike Unity, where deltaTime
    /// is measured each frame and is read-only.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float timeScale = 1;
    /// <summary>
    /// Writable fields in this stub, unlike Unity, where time and frameCount are read-only
    /// properties that the engine advances.
    /// </summary>
    public static float time;
    public static int frameCount;
}

public static class Debug
{
    /// <summary>
    /// Writes to standard output in this stub, which the tests capture, while Unity writes to its
    /// own console and log.
    /// </summary>
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}
