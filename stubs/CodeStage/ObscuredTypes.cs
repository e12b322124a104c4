// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredTypes: plain value holders, no encryption.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IFormattable
    {
        int value;
        /// <summary>
        /// GetDecrypted only returns the stored int, since this stub has no crypto key; the
        /// toolkit's version decrypts the value with the instance's key.
        /// </summary>
        public int GetDecrypted() => value;
        public static implicit operator ObscuredInt(int v) => new ObscuredInt { value = v };
        public static implicit operator int(ObscuredInt o) => o.value;
        public static ObscuredInt operator ++(ObscuredInt o) => o.value + 1;
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    [Serializable]
    public struct ObscuredFloat : IFormattable
    {
        float value;
        public static implicit operator ObscuredFloat(float v) => new ObscuredFloat { value = v };
        public static implicit operator float(ObscuredFloat o) => o.value;
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    [Serializable]
    public struct ObscuredDouble : IFormattable
    {
        double value;
        public static implicit operator ObscuredDouble(double v) => new ObscuredDouble { value = v };
        public static implicit operator double(ObscuredDouble o) => o.value;
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    [Serializable]
    public struct ObscuredBool
    {
        bool value;
        public static implicit operator ObscuredBool(bool v) => new ObscuredBool { value = v };
        public static implicit operator bool(ObscuredBool o) => o.value;
        public override string ToString() => value.ToString();
    }

    [Serializable]
    public sealed class ObscuredString
    {
        readonly string value;
        ObscuredString(string v) { value = v; }
        public static implicit operator ObscuredString(string v) => v == null ? null : new ObscuredString(v);
        public static implicit operator string(ObscuredString o) => o?.value;
        public static bool operator ==(ObscuredString a, ObscuredString b) => a?.value == b?.value;
        public static bool operator !=(ObscuredString a, ObscuredString b) => a?.value != b?.value;
        public override bool Equals(object o) => o is ObscuredString s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value;
    }

    [Serializable]
    public struct ObscuredVector2
    {
        Vector2 value;
        public float x => value.x;
        public float y => value.y;
        public static implicit operator ObscuredVector2(Vector2 v) => new ObscuredVector2 { value = v };
        public static implicit operator Vector2(ObscuredVector2 o) => o.value;
        public static implicit operator Vector3(ObscuredVector2 o) => o.value;
        public static Vector2 operator -(ObscuredVector2 a, ObscuredVector2 b) => a.value - b.value;
        public override string ToString() => value.ToString();
    }
}
