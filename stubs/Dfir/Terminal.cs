// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using NationalInstruments.CommonModel;
using NationalInstruments.DataTypes;

namespace NationalInstruments.Dfir
{
    /// <summary>A terminal of a DFIR node.</summary>
    public sealed class Terminal
    {
        internal Terminal(string name, Direction direction, NIType dataType)
        {
            Name = name;
            Direction = direction;
            DataType = dataType;
        }

        /// <summary>Gets the terminal's name.</summary>
        public string Name { get; }

        /// <summary>Gets the terminal's direction.</summary>
        public Direction Direction { get; }

        /// <summary>Gets the terminal's data type.</summary>
        public NIType DataType { get; }

        /// <inheritdoc />
        public override string ToString() => $"{Direction} {DataType} \"{Name}\"";
    }
}
