// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;

namespace NationalInstruments.DataTypes
{
    /// <summary>A LabVIEW data type, with the value an unwired input of that type takes.</summary>
    public sealed class NIType
    {
        private readonly Func<object> _createDefaultValue;

        internal NIType(string name, Func<object> createDefaultValue)
        {
            Name = name;
            _createDefaultValue = createDefaultValue;
        }

        /// <summary>Gets the type's name.</summary>
        public string Name { get; }

        /// <summary>Creates the type's default value.</summary>
        public object CreateDefaultValue() => _createDefaultValue();

        /// <inheritdoc />
        public override string ToString() => Name;
    }

    /// <summary>The LabVIEW error cluster.</summary>
    public sealed record ErrorCluster(bool Status, int Code, string Source)
    {
        /// <summary>Gets the "no error" value.</summary>
        public static ErrorCluster NoError { get; } = new ErrorCluster(false, 0, string.Empty);
    }

    /// <summary>The LabVIEW data types.</summary>
    public static class NITypes
    {
        /// <summary>Boolean.</summary>
        public static readonly NIType Boolean = new NIType("Boolean", () => false);

        /// <summary>16-bit integer.</summary>
        public static readonly NIType Int16 = new NIType("Int16", () => (short)0);

        /// <summary>32-bit integer.</summary>
        public static readonly NIType Int32 = new NIType("Int32", () => 0);

        /// <summary>String.</summary>
        public static readonly NIType String = new NIType("String", () => string.Empty);

        /// <summary>1D array of Boolean.</summary>
        public static readonly NIType BooleanArray1D = new NIType("Boolean[]", () => new bool[0]);

        /// <summary>1D array of 16-bit integers.</summary>
        public static readonly NIType Int16Array1D = new NIType("Int16[]", () => new short[0]);

        /// <summary>Error cluster.</summary>
        public static readonly NIType Error = new NIType("Error", () => ErrorCluster.NoError);
    }
}
