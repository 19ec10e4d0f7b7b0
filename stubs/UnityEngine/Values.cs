// Stand-in for the Unity engine: value types, input, time, logging, cursor and application.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero = new Vector2(0.0f, 0.0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 right = new Vector3(1.0f, 0.0f, 0.0f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            // Exact comparison, whereas Unity's Vector3 treats vectors closer than a tiny distance
            // as equal.
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float) System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if(distance <= maxDistanceDelta || distance == 0.0f)
            {
                return target;
            }
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Sin(float f)
        {
            return (float) System.Math.Sin(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0.0f, 1.0f);
        }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The upper bound is never returned here, whereas Unity's float Range can return max.
            return min + (float) s_Random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Return,
        Escape,
        JoystickButton6,
        JoystickButton7
    }

    /// <summary>
    /// Answers from the axes and keys that the host holds this frame; an axis is 1 while held.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;

        static HashSet<string> s_Held = new HashSet<string>();
        static HashSet<string> s_HeldBefore = new HashSet<string>();

        public static void Hold(IEnumerable<string> names)
        {
            s_Held = new HashSet<string>(names);
        }

        internal static void EndFrame()
        {
            s_HeldBefore = new HashSet<string>(s_Held);
        }

        public static float GetAxis(string axisName)
        {
            // An axis jumps straight to 1 and never goes negative, whereas Unity's axes ramp up
            // and down and run from -1 to 1.
            return s_Held.Contains(axisName) ? 1.0f : 0.0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key.ToString());
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key) && !s_HeldBefore.Contains(key.ToString());
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public class Texture2D : Object
    {
    }

    public static class Cursor
    {
        public static bool visible = true;

        /// <summary>
        /// Nothing is drawn here, so there is no cursor image to change.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    public static class Application
    {
        public static bool s_Quit;

        /// <summary>
        /// The named scene replaces every object at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.s_NextScene = name;
        }

        public static void Quit()
        {
            // Only sets the flag that the host reads; Unity would end the player.
            s_Quit = true;
        }
    }
}
