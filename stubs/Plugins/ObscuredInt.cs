// Stand-in for the Anti-Cheat plug-in's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): converts
// to and from int and keeps the value as it is, with no encoding. Not the plug-in's code.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int value;

        ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
