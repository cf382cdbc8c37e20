// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using NationalInstruments.CommonModel;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;

namespace NationalInstruments.SourceModel
{
    /// <summary>A terminal that a wire can connect to.</summary>
    public abstract class WireableTerminal : Element
    {
        /// <summary>Creates the terminal.</summary>
        protected WireableTerminal(Direction direction, NIType dataType, string name)
        {
            Direction = direction;
            DataType = dataType;
            Name = name;
        }

        /// <summary>Gets the terminal's index on its node.</summary>
        public int Index { get; internal set; }

        /// <summary>Gets the terminal's direction.</summary>
        public Direction Direction { get; }

        /// <summary>Gets the terminal's data type.</summary>
        public NIType DataType { get; }

        /// <summary>Gets the terminal's name.</summary>
        public string Name { get; }
    }

    /// <summary>A fixed terminal of a node.</summary>
    public class NodeTerminal : WireableTerminal
    {
        /// <summary>Creates the terminal.</summary>
        public NodeTerminal(Direction direction, NIType dataType, string name)
            : base(direction, dataType, name)
        {
        }

        /// <summary>Gets or sets where wires attach, relative to the node's top left corner.</summary>
        public SMPoint Hotspot { get; set; }
    }
}
