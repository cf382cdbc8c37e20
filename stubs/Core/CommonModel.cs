// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using NationalInstruments.DataTypes;

namespace NationalInstruments.CommonModel
{
    /// <summary>Direction of a terminal.</summary>
    public enum Direction
    {
        /// <summary>Input.</summary>
        Input,

        /// <summary>Output.</summary>
        Output,
    }

    /// <summary>How a plug-in primitive uses a terminal.</summary>
    public enum TerminalUsage
    {
#pragma warning disable CS1591
        Normal,
        Standard,
        Data,
        Value,
        Required,
        RequiredCreatedWhenMissing,
        Optional,
        ConstantConfiguration,
        CommandString,
        StringTerminal,
        Int32Terminal,
        ErrorOut,
        ErrorOutMultiSource,
#pragma warning restore CS1591
    }

    /// <summary>Describes one terminal of a plug-in primitive.</summary>
    public class CommonPluginNodeTerminalInfo
    {
        /// <summary>Gets or sets the terminal's name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the terminal's direction.</summary>
        public Direction Direction { get; set; }

        /// <summary>Gets or sets the terminal's usage.</summary>
        public TerminalUsage Usage { get; set; }

        /// <summary>Gets or sets the terminal's data type.</summary>
        public NIType DataType { get; set; }
    }
}
