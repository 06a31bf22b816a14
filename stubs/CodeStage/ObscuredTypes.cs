// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes), which no
// registry serves. They keep plain values here (no encoding) and convert implicitly as the code uses them.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int _value;

        public static implicit operator ObscuredInt(int value) => new ObscuredInt { _value = value };
        public static implicit operator int(ObscuredInt value) => value._value;

        public bool Equals(ObscuredInt other) => _value == other._value;
        public override bool Equals(object obj) => obj is ObscuredInt other && Equals(other);
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString();
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private float _value;

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat { _value = value };
        public static implicit operator float(ObscuredFloat value) => value._value;

        public bool Equals(ObscuredFloat other) => _value.Equals(other._value);
        public override bool Equals(object obj) => obj is ObscuredFloat other && Equals(other);
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString();
    }
}
