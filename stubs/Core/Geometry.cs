// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
namespace NationalInstruments.Core
{
    /// <summary>A point on the diagram.</summary>
    public readonly record struct SMPoint(double X, double Y)
    {
        /// <inheritdoc />
        public override string ToString() => $"({X}, {Y})";
    }

    /// <summary>A rectangle on the diagram.</summary>
    public readonly record struct SMRect(double Left, double Top, double Width, double Height)
    {
        /// <inheritdoc />
        public override string ToString() => $"({Left}, {Top}, {Width} x {Height})";
    }
}
