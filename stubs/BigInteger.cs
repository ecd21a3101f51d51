// Stand-in for the BigInteger library the scripts were written against: System.Numerics.BigInteger
// with a string constructor, which the framework's type lacks. It keeps a framework BigInteger
// inside and hands it all the arithmetic.
extern alias fw;
using System;
using Fw = fw::System.Numerics.BigInteger;

namespace System.Numerics
{
    public struct BigInteger : IComparable<BigInteger>, IEquatable<BigInteger>
    {
        readonly Fw v;

        BigInteger(Fw value) { v = value; }
        public BigInteger(int value) { v = value; }
        public BigInteger(long value) { v = value; }
        public BigInteger(double value) { v = new Fw(value); }
        public BigInteger(string value) { v = Fw.Parse(value.Trim()); }

        /// <summary>
        /// A null string throws NullReferenceException here from Trim, unlike
        /// System.Numerics.BigInteger.Parse, which throws ArgumentNullException.
        /// </summary>
        public static BigInteger Parse(string value) { return new BigInteger(value); }

        public static implicit operator BigInteger(int value) { return new BigInteger(value); }
        public static implicit operator BigInteger(long value) { return new BigInteger(value); }
        public static explicit operator BigInteger(double value) { return new BigInteger(value); }
        public static explicit operator int(BigInteger value) { return (int)value.v; }
        public static explicit operator long(BigInteger value) { return (long)value.v; }
        public static explicit operator double(BigInteger value) { return (double)value.v; }
        public static explicit operator float(BigInteger value) { return (float)value.v; }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.v + b.v); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.v - b.v); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.v * b.v); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.v / b.v); }
        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.v % b.v); }
        public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.v); }
        public static BigInteger operator ++(BigInteger a) { return new BigInteger(a.v + 1); }
        public static BigInteger operator --(BigInteger a) { return new BigInteger(a.v - 1); }

        public static bool operator ==(BigInteger a, BigInteger b) { return a.v == b.v; }
        public static bool operator !=(BigInteger a, BigInteger b) { return a.v != b.v; }
        public static bool operator <(BigInteger a, BigInteger b) { return a.v < b.v; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.v > b.v; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.v <= b.v; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.v >= b.v; }

        public int CompareTo(BigInteger other) { return v.CompareTo(other.v); }
        public bool Equals(BigInteger other) { return v == other.v; }
        public override bool Equals(object obj) { return obj is BigInteger && Equals((BigInteger)obj); }
        public override int GetHashCode() { return v.GetHashCode(); }
        public override string ToString() { return v.ToString(); }
    }
}
