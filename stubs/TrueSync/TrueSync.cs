// Stand-in for TrueSync (TrueSync: FP fixed-point numbers and TSVector): Q31.32 arithmetic computed for real; written from the callers in src/.
using System;

namespace TrueSync
{
    /// <summary>A fixed-point number: a long holding the value times 2^32.</summary>
    [Serializable]
    public struct FP : IEquatable<FP>, IComparable<FP>
    {
        public long _serializedValue;

        const int FRACTIONAL_PLACES = 32;
        const long ONE = 1L << FRACTIONAL_PLACES;

        FP(long rawValue)
        {
            _serializedValue = rawValue;
        }

        public static FP operator +(FP a, FP b) => new FP(a._serializedValue + b._serializedValue);
        public static FP operator -(FP a, FP b) => new FP(a._serializedValue - b._serializedValue);
        public static FP operator *(FP a, FP b) => new FP((long)(((Int128)a._serializedValue * b._serializedValue) >> FRACTIONAL_PLACES));

        public static FP operator /(FP a, FP b)
        {
            if (b._serializedValue == 0) throw new DivideByZeroException();
            return new FP((long)(((Int128)a._serializedValue << FRACTIONAL_PLACES) / b._serializedValue));
        }

        public static bool operator ==(FP a, FP b) => a._serializedValue == b._serializedValue;
        public static bool operator !=(FP a, FP b) => a._serializedValue != b._serializedValue;
        public static bool operator <(FP a, FP b) => a._serializedValue < b._serializedValue;
        public static bool operator >(FP a, FP b) => a._serializedValue > b._serializedValue;

        public static implicit operator FP(int value) => new FP((long)value << FRACTIONAL_PLACES);
        public static implicit operator FP(float value) => new FP((long)Math.Round((double)value * ONE));

        public static explicit operator float(FP value) => (float)((double)value._serializedValue / ONE);
        // Whole part, the fraction dropped toward zero.
        public static explicit operator long(FP value) => value._serializedValue >= 0 ? value._serializedValue >> FRACTIONAL_PLACES : -(-value._serializedValue >> FRACTIONAL_PLACES);
        public static explicit operator int(FP value) => (int)(long)value;

        public float AsFloat() => (float)this;
        public int AsInt() => (int)this;

        public static FP Clamp(FP value, FP min, FP max) => value < min ? min : value > max ? max : value;

        /// <summary>Square root, exact to the last fractional bit (rounded down).</summary>
        public static FP Sqrt(FP value)
        {
            if (value._serializedValue < 0) throw new ArgumentOutOfRangeException(nameof(value));
            UInt128 n = (UInt128)(ulong)value._serializedValue << FRACTIONAL_PLACES;
            UInt128 r = (UInt128)Math.Sqrt((double)n);
            while (r * r > n) r--;
            while ((r + 1) * (r + 1) <= n) r++;
            return new FP((long)r);
        }

        public bool Equals(FP other) => _serializedValue == other._serializedValue;
        public override bool Equals(object obj) => obj is FP other && Equals(other);
        public override int GetHashCode() => _serializedValue.GetHashCode();
        public int CompareTo(FP other) => _serializedValue.CompareTo(other._serializedValue);
        public override string ToString() => ((float)this).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>A vector of three fixed-point numbers.</summary>
    [Serializable]
    public struct TSVector : IEquatable<TSVector>
    {
        public FP x, y, z;

        public static readonly TSVector zero = new TSVector(0, 0, 0);
        public static readonly TSVector up = new TSVector(0, 1, 0);

        public TSVector(FP x, FP y, FP z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public FP sqrMagnitude => x * x + y * y + z * z;
        public FP magnitude => FP.Sqrt(sqrMagnitude);

        public UnityEngine.Vector3 ToVector() => new UnityEngine.Vector3((float)x, (float)y, (float)z);

        public static FP Distance(TSVector a, TSVector b) => (a - b).magnitude;

        /// <summary>From a toward b by t, t kept within 0..1.</summary>
        public static TSVector Lerp(TSVector a, TSVector b, FP t)
        {
            t = FP.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }

        public static TSVector operator +(TSVector a, TSVector b) => new TSVector(a.x + b.x, a.y + b.y, a.z + b.z);
        public static TSVector operator -(TSVector a, TSVector b) => new TSVector(a.x - b.x, a.y - b.y, a.z - b.z);
        public static TSVector operator *(TSVector a, FP s) => new TSVector(a.x * s, a.y * s, a.z * s);
        public static bool operator ==(TSVector a, TSVector b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(TSVector a, TSVector b) => !(a == b);

        public bool Equals(TSVector other) => this == other;
        public override bool Equals(object obj) => obj is TSVector other && this == other;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public static class TrueSyncExtensions
    {
        public static TSVector ToTSVector(this UnityEngine.Vector3 v) => new TSVector((FP)v.x, (FP)v.y, (FP)v.z);
    }
}
