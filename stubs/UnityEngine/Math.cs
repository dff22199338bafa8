// Stand-in for Unity's math value types: Mathf, Vector2, Vector3, Quaternion, Color, Color32, Rect, Bounds.
using System;

namespace UnityEngine
{
    /// <summary>Float math helpers.</summary>
    public struct Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float _f) { return (float)Math.Sin(_f); }
        public static float Cos(float _f) { return (float)Math.Cos(_f); }
        public static float Tan(float _f) { return (float)Math.Tan(_f); }
        public static float Asin(float _f) { return (float)Math.Asin(_f); }
        public static float Acos(float _f) { return (float)Math.Acos(_f); }
        public static float Atan(float _f) { return (float)Math.Atan(_f); }
        public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Abs(float _f) { return Math.Abs(_f); }
        public static int Abs(int _value) { return Math.Abs(_value); }
        public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
        public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
        public static int Min(int _a, int _b) { return _a < _b ? _a : _b; }
        public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
        public static int Max(int _a, int _b) { return _a > _b ? _a : _b; }
        public static float Sign(float _f) { return _f >= 0f ? 1f : -1f; }
        public static float Ceil(float _f) { return (float)Math.Ceiling(_f); }
        public static float Floor(float _f) { return (float)Math.Floor(_f); }
        public static float Round(float _f) { return (float)Math.Round(_f); }
        public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
        public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
        public static int RoundToInt(float _f) { return (int)Math.Round(_f); }

        public static float Clamp(float _value, float _min, float _max)
        {
            return _value < _min ? _min : (_value > _max ? _max : _value);
        }

        public static int Clamp(int _value, int _min, int _max)
        {
            return _value < _min ? _min : (_value > _max ? _max : _value);
        }

        public static float Clamp01(float _value) { return Clamp(_value, 0f, 1f); }
        public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
        public static float LerpUnclamped(float _a, float _b, float _t) { return _a + (_b - _a) * _t; }

        public static float InverseLerp(float _a, float _b, float _value)
        {
            return _a != _b ? Clamp01((_value - _a) / (_b - _a)) : 0f;
        }

        public static float MoveTowards(float _current, float _target, float _maxDelta)
        {
            if (Abs(_target - _current) <= _maxDelta)
            {
                return _target;
            }
            return _current + Sign(_target - _current) * _maxDelta;
        }

        public static float SmoothStep(float _from, float _to, float _t)
        {
            _t = Clamp01(_t);
            _t = -2f * _t * _t * _t + 3f * _t * _t;
            return _to * _t + _from * (1f - _t);
        }

        public static bool Approximately(float _a, float _b)
        {
            return Abs(_b - _a) < Max(1E-06f * Max(Abs(_a), Abs(_b)), Epsilon * 8f);
        }

        public static float Repeat(float _t, float _length)
        {
            return Clamp(_t - Floor(_t / _length) * _length, 0f, _length);
        }

        public static float PingPong(float _t, float _length)
        {
            _t = Repeat(_t, _length * 2f);
            return _length - Abs(_t - _length);
        }

        public static float DeltaAngle(float _current, float _target)
        {
            float delta = Repeat(_target - _current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }
    }

    /// <summary>2D vector.</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y) { x = _x; y = _y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public float this[int _index]
        {
            get { return _index == 0 ? x : (_index == 1 ? y : throw new IndexOutOfRangeException("Invalid Vector2 index!")); }
            set { if (_index == 0) x = value; else if (_index == 1) y = value; else throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
        }

        public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
        public float sqrMagnitude { get { return x * x + y * y; } }

        public Vector2 normalized
        {
            get
            {
                float mag = magnitude;
                return mag > 1E-05f ? this / mag : zero;
            }
        }

        public void Set(float _x, float _y) { x = _x; y = _y; }
        public void Normalize() { this = normalized; }

        public static float Distance(Vector2 _a, Vector2 _b) { return (_a - _b).magnitude; }
        public static float Dot(Vector2 _a, Vector2 _b) { return _a.x * _b.x + _a.y * _b.y; }
        public static Vector2 Scale(Vector2 _a, Vector2 _b) { return new Vector2(_a.x * _b.x, _a.y * _b.y); }
        public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t) { _t = Mathf.Clamp01(_t); return _a + (_b - _a) * _t; }
        public static Vector2 Min(Vector2 _a, Vector2 _b) { return new Vector2(Mathf.Min(_a.x, _b.x), Mathf.Min(_a.y, _b.y)); }
        public static Vector2 Max(Vector2 _a, Vector2 _b) { return new Vector2(Mathf.Max(_a.x, _b.x), Mathf.Max(_a.y, _b.y)); }

        public static Vector2 MoveTowards(Vector2 _current, Vector2 _target, float _maxDistanceDelta)
        {
            Vector2 delta = _target - _current;
            float dist = delta.magnitude;
            return dist <= _maxDistanceDelta || dist == 0f ? _target : _current + delta / dist * _maxDistanceDelta;
        }

        public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
        public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
        public static Vector2 operator -(Vector2 _a) { return new Vector2(-_a.x, -_a.y); }
        public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
        public static Vector2 operator *(float _d, Vector2 _a) { return new Vector2(_a.x * _d, _a.y * _d); }
        public static Vector2 operator *(Vector2 _a, Vector2 _b) { return new Vector2(_a.x * _b.x, _a.y * _b.y); }
        public static Vector2 operator /(Vector2 _a, float _d) { return new Vector2(_a.x / _d, _a.y / _d); }
        public static bool operator ==(Vector2 _a, Vector2 _b) { return (_a - _b).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }
        public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
        public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0f); }

        public bool Equals(Vector2 _other) { return x.Equals(_other.x) && y.Equals(_other.y); }
        public override bool Equals(object _other) { return _other is Vector2 && Equals((Vector2)_other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    /// <summary>3D vector.</summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public Vector3(float _x, float _y) { x = _x; y = _y; z = 0f; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public float this[int _index]
        {
            get
            {
                switch (_index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
            set
            {
                switch (_index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
        }

        public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public Vector3 normalized
        {
            get
            {
                float mag = magnitude;
                return mag > 1E-05f ? this / mag : zero;
            }
        }

        public void Set(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public void Normalize() { this = normalized; }

        public static float Distance(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude; }
        public static float Dot(Vector3 _a, Vector3 _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z; }

        public static Vector3 Cross(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
        }

        public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) { _t = Mathf.Clamp01(_t); return _a + (_b - _a) * _t; }
        public static Vector3 LerpUnclamped(Vector3 _a, Vector3 _b, float _t) { return _a + (_b - _a) * _t; }
        public static Vector3 Min(Vector3 _a, Vector3 _b) { return new Vector3(Mathf.Min(_a.x, _b.x), Mathf.Min(_a.y, _b.y), Mathf.Min(_a.z, _b.z)); }
        public static Vector3 Max(Vector3 _a, Vector3 _b) { return new Vector3(Mathf.Max(_a.x, _b.x), Mathf.Max(_a.y, _b.y), Mathf.Max(_a.z, _b.z)); }

        public static Vector3 MoveTowards(Vector3 _current, Vector3 _target, float _maxDistanceDelta)
        {
            Vector3 delta = _target - _current;
            float dist = delta.magnitude;
            return dist <= _maxDistanceDelta || dist == 0f ? _target : _current + delta / dist * _maxDistanceDelta;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
        public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
        public static Vector3 operator *(float _d, Vector3 _a) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
        public static Vector3 operator /(Vector3 _a, float _d) { return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }
        public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

        public bool Equals(Vector3 _other) { return x.Equals(_other.x) && y.Equals(_other.y) && z.Equals(_other.z); }
        public override bool Equals(object _other) { return _other is Vector3 && Equals((Vector3)_other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    /// <summary>Rotation as a unit quaternion.</summary>
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>Rotation of _z degrees around z, then _x around x, then _y around y (Unity's order).</summary>
        public static Quaternion Euler(float _x, float _y, float _z)
        {
            return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 _euler) { return Euler(_euler.x, _euler.y, _euler.z); }

        public static Quaternion AngleAxis(float _angle, Vector3 _axis)
        {
            Vector3 n = _axis.normalized;
            float half = _angle * Mathf.Deg2Rad * 0.5f;
            float s = Mathf.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(half));
        }

        public static Quaternion Inverse(Quaternion _q)
        {
            float sq = _q.x * _q.x + _q.y * _q.y + _q.z * _q.z + _q.w * _q.w;
            if (sq <= 0f)
            {
                return identity;
            }
            return new Quaternion(-_q.x / sq, -_q.y / sq, -_q.z / sq, _q.w / sq);
        }

        public static float Dot(Quaternion _a, Quaternion _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w; }

        public static float Angle(Quaternion _a, Quaternion _b)
        {
            float dot = Mathf.Min(Mathf.Abs(Dot(_a, _b)), 1f);
            return dot > 0.999999f ? 0f : Mathf.Acos(dot) * 2f * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Unity's Quaternion.Lerp normalizes a plain linear blend of the two quaternions, while
        /// this stub returns Slerp. Results match only at t = 0 and t = 1, and for intermediate t
        /// when both rotations are equal or almost equal. In between, the rotation at a given t can
        /// differ slightly from Unity's.
        /// </summary>
        public static Quaternion Lerp(Quaternion _a, Quaternion _b, float _t) { return Slerp(_a, _b, _t); }

        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            float dot = Dot(_a, _b);
            if (dot < 0f)
            {
                _b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w);
                dot = -dot;
            }
            float wa;
            float wb;
            if (dot > 0.9995f)
            {
                wa = 1f - _t;
                wb = _t;
            }
            else
            {
                float theta = (float)Math.Acos(dot);
                float sin = (float)Math.Sin(theta);
                wa = (float)Math.Sin((1f - _t) * theta) / sin;
                wb = (float)Math.Sin(_t * theta) / sin;
            }
            Quaternion q = new Quaternion(_a.x * wa + _b.x * wb, _a.y * wa + _b.y * wb, _a.z * wa + _b.z * wb, _a.w * wa + _b.w * wb);
            float len = Mathf.Sqrt(Dot(q, q));
            return len > 0f ? new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len) : identity;
        }

        /// <summary>Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float sinX = 2f * (w * x - y * z);
                float ex;
                float ey;
                float ez;
                if (Mathf.Abs(sinX) >= 0.99999f)
                {
                    ex = Mathf.Sign(sinX) * 90f;
                    ey = Mathf.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)) * Mathf.Rad2Deg;
                    ez = 0f;
                }
                else
                {
                    ex = (float)Math.Asin(sinX) * Mathf.Rad2Deg;
                    ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
                    ez = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
                }
                return new Vector3(Mathf.Repeat(ex, 360f), Mathf.Repeat(ey, 360f), Mathf.Repeat(ez, 360f));
            }
            set { this = Euler(value); }
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
                _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Vector3 u = new Vector3(_q.x, _q.y, _q.z);
            Vector3 t = 2f * Vector3.Cross(u, _v);
            return _v + _q.w * t + Vector3.Cross(u, t);
        }

        public static bool operator ==(Quaternion _a, Quaternion _b) { return Dot(_a, _b) > 0.999999f; }
        public static bool operator !=(Quaternion _a, Quaternion _b) { return !(_a == _b); }

        public bool Equals(Quaternion _other) { return x.Equals(_other.x) && y.Equals(_other.y) && z.Equals(_other.z) && w.Equals(_other.w); }
        public override bool Equals(object _other) { return _other is Quaternion && Equals((Quaternion)_other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    /// <summary>RGBA color with float channels in 0..1.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
        public Color(float _r, float _g, float _b) { r = _r; g = _g; b = _b; a = 1f; }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color grey { get { return gray; } }

        public static Color Lerp(Color _a, Color _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
        }

        public static Color operator +(Color _a, Color _b) { return new Color(_a.r + _b.r, _a.g + _b.g, _a.b + _b.b, _a.a + _b.a); }
        public static Color operator -(Color _a, Color _b) { return new Color(_a.r - _b.r, _a.g - _b.g, _a.b - _b.b, _a.a - _b.a); }
        public static Color operator *(Color _a, Color _b) { return new Color(_a.r * _b.r, _a.g * _b.g, _a.b * _b.b, _a.a * _b.a); }
        public static Color operator *(Color _a, float _f) { return new Color(_a.r * _f, _a.g * _f, _a.b * _f, _a.a * _f); }
        public static Color operator /(Color _a, float _f) { return new Color(_a.r / _f, _a.g / _f, _a.b / _f, _a.a / _f); }
        /// <summary>
        /// This compares each channel exactly. Unity's Color == converts both colors to Vector4 and
        /// treats them as equal when the squared difference is below a small epsilon. Here, colors
        /// that differ only by float rounding are unequal, though Unity would call them equal.
        /// </summary>
        public static bool operator ==(Color _a, Color _b) { return _a.r == _b.r && _a.g == _b.g && _a.b == _b.b && _a.a == _b.a; }
        public static bool operator !=(Color _a, Color _b) { return !(_a == _b); }

        public static implicit operator Color(Color32 _c) { return new Color(_c.r / 255f, _c.g / 255f, _c.b / 255f, _c.a / 255f); }

        /// <summary>
        /// Equals goes through the exact == above. For a NaN channel it therefore gives false,
        /// because NaN == NaN is false. Unity's Color.Equals compares channels with float.Equals,
        /// which treats NaN as equal to NaN.
        /// </summary>
        public bool Equals(Color _other) { return this == _other; }
        public override bool Equals(object _other) { return _other is Color && Equals((Color)_other); }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    /// <summary>RGBA color with byte channels.</summary>
    [Serializable]
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte _r, byte _g, byte _b, byte _a) { r = _r; g = _g; b = _b; a = _a; }

        public static implicit operator Color32(Color _c)
        {
            return new Color32(ToByte(_c.r), ToByte(_c.g), ToByte(_c.b), ToByte(_c.a));
        }

        private static byte ToByte(float _f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(_f) * 255f); }

        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    /// <summary>2D rectangle from a corner (x, y) and a size.</summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float _x, float _y, float _width, float _height)
        {
            m_XMin = _x;
            m_YMin = _y;
            m_Width = _width;
            m_Height = _height;
        }

        public Rect(Vector2 _position, Vector2 _size) : this(_position.x, _position.y, _size.x, _size.y) { }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

        public float x { get { return m_XMin; } set { m_XMin = value; } }
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public Vector2 position { get { return new Vector2(m_XMin, m_YMin); } set { m_XMin = value.x; m_YMin = value.y; } }
        public Vector2 size { get { return new Vector2(m_Width, m_Height); } set { m_Width = value.x; m_Height = value.y; } }
        /// <summary>
        /// Unity's Rect.center, min and max also have setters, and this stub has none. Setting
        /// center moves the rect and keeps its size, and setting min or max sets the matching
        /// xMin/yMin or xMax/yMax pair. Assigning any of the three here does not compile.
        /// </summary>
        public Vector2 center { get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } }
        public float xMin { get { return m_XMin; } set { float old = xMax; m_XMin = value; m_Width = old - m_XMin; } }
        public float yMin { get { return m_YMin; } set { float old = yMax; m_YMin = value; m_Height = old - m_YMin; } }
        public float xMax { get { return m_Width + m_XMin; } set { m_Width = value - m_XMin; } }
        public float yMax { get { return m_Height + m_YMin; } set { m_Height = value - m_YMin; } }

        public bool Contains(Vector2 _point)
        {
            return _point.x >= xMin && _point.x < xMax && _point.y >= yMin && _point.y < yMax;
        }

        public bool Contains(Vector3 _point) { return Contains((Vector2)_point); }

        public bool Overlaps(Rect _other)
        {
            return _other.xMax > xMin && _other.xMin < xMax && _other.yMax > yMin && _other.yMin < yMax;
        }

        public static bool operator ==(Rect _a, Rect _b) { return _a.x == _b.x && _a.y == _b.y && _a.width == _b.width && _a.height == _b.height; }
        public static bool operator !=(Rect _a, Rect _b) { return !(_a == _b); }

        public bool Equals(Rect _other) { return this == _other; }
        public override bool Equals(object _other) { return _other is Rect && Equals((Rect)_other); }
        public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    /// <summary>Axis-aligned box from a center and extents.</summary>
    [Serializable]
    public struct Bounds
    {
        /// <summary>
        /// Unity's Bounds also defines == and != by comparing center and extents, plus a typed
        /// Equals, and this stub defines none of them. Here == between two Bounds does not compile,
        /// and Equals falls back to the default ValueType.Equals.
        /// </summary>
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 _center, Vector3 _size)
        {
            m_Center = _center;
            m_Extents = _size * 0.5f;
        }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 _min, Vector3 _max)
        {
            m_Extents = (_max - _min) * 0.5f;
            m_Center = _min + m_Extents;
        }

        public void Expand(float _amount)
        {
            m_Extents += new Vector3(_amount, _amount, _amount) * 0.5f;
        }

        public void Expand(Vector3 _amount)
        {
            m_Extents += _amount * 0.5f;
        }

        public void Encapsulate(Vector3 _point)
        {
            SetMinMax(Vector3.Min(min, _point), Vector3.Max(max, _point));
        }

        public void Encapsulate(Bounds _bounds)
        {
            Encapsulate(_bounds.min);
            Encapsulate(_bounds.max);
        }

        public bool Contains(Vector3 _point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return _point.x >= lo.x && _point.x <= hi.x && _point.y >= lo.y && _point.y <= hi.y && _point.z >= lo.z && _point.z <= hi.z;
        }

        public override string ToString() { return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents); }
    }
}
