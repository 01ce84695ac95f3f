// Stand-in for the host's Colors library: a transparency (ByLayer, ByBlock or an alpha 0..255).
namespace EvnoTec.ZaldeLix.Colors
{
    /// <summary>
    /// Holds a transparency method and an alpha; SetAlpha also switches the method to by-alpha, and
    /// equality compares the alpha only for by-alpha values.
    /// </summary>
    public sealed class Transparency
    {
        public Transparency()
        {
            Method = TransparencyMethod.kByLayer;
        }

        public Transparency(byte alpha)
        {
            SetAlpha(alpha);
        }

        public TransparencyMethod Method { get; private set; }
        public byte Alpha { get; private set; }

        public bool IsByLayer { get { return Method == TransparencyMethod.kByLayer; } }
        public bool IsByBlock { get { return Method == TransparencyMethod.kByBlock; } }
        public bool IsByAlpha { get { return Method == TransparencyMethod.kByAlpha; } }

        public void SetMethod(TransparencyMethod method)
        {
            Method = method;
        }

        public void SetAlpha(byte alpha)
        {
            Method = TransparencyMethod.kByAlpha;
            Alpha = alpha;
        }

        public override bool Equals(object obj)
        {
            Transparency other = obj as Transparency;
            return other != null && other.Method == Method && (Method != TransparencyMethod.kByAlpha || other.Alpha == Alpha);
        }

        public override int GetHashCode()
        {
            return (int)Method * 256 + Alpha;
        }
    }
}
