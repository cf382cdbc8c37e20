// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NationalInstruments.SourceModel.Persistence
{
    /// <summary>
    /// The schema of an XML namespace that a plug-in's elements are saved in: which versions of the namespace it reads.
    /// Its elements are created by the [XmlParserFactoryMethod] methods of <see cref="Assembly"/>.
    /// </summary>
    public abstract class NamespaceSchema
    {
        /// <summary>Creates the schema of the namespace whose elements <paramref name="assembly"/> creates.</summary>
        protected NamespaceSchema(Assembly assembly)
        {
            Assembly = assembly;
        }

        /// <summary>Gets the assembly whose factory methods create the namespace's elements.</summary>
        public Assembly Assembly { get; }

        /// <summary>Gets the name of the feature set.</summary>
        public abstract string FeatureSetName { get; }

        /// <summary>Gets the XML namespace.</summary>
        public abstract string NamespaceName { get; }

        /// <summary>Gets or sets the version that saving stamps, the newest that opening reads.</summary>
        public SchemaVersion Version { get; protected set; }

        /// <summary>Gets or sets the oldest version that opening reads.</summary>
        public SchemaVersion OldestCompatibleVersion { get; protected set; }
    }

    /// <summary>A version such as 19.5.0f0: major, minor, fix, phase (d, a, b, f, in that order) and build.</summary>
    public sealed class SchemaVersion : IComparable<SchemaVersion>
    {
        private const string Phases = "dabf";
        private static readonly Regex _format = new Regex(@"^(\d+)\.(\d+)\.(\d+)([dabf])(\d+)$");
        private readonly string _text;
        private readonly long[] _parts;

        private SchemaVersion(string text, long[] parts)
        {
            _text = text;
            _parts = parts;
        }

        /// <summary>Parses <paramref name="text"/>; throws <see cref="FormatException"/> for text of another form.</summary>
        public static SchemaVersion Parse(string text)
        {
            var match = _format.Match(text ?? string.Empty);
            if (!match.Success)
            {
                throw new FormatException($"'{text}' is not a version such as 19.5.0f0.");
            }
            var g = match.Groups;
            return new SchemaVersion(text, new[] { long.Parse(g[1].Value), long.Parse(g[2].Value), long.Parse(g[3].Value), Phases.IndexOf(g[4].Value[0]), long.Parse(g[5].Value) });
        }

        /// <inheritdoc />
        public int CompareTo(SchemaVersion other)
        {
            for (int i = 0; i < _parts.Length; i++)
            {
                int c = _parts[i].CompareTo(other._parts[i]);
                if (c != 0)
                {
                    return c;
                }
            }
            return 0;
        }

        /// <inheritdoc />
        public override string ToString() => _text;
    }

    /// <summary>Parses versions.</summary>
    public static class SchemaVersionExtensions
    {
        /// <summary>Parses a version such as 19.5.0f0.</summary>
        public static SchemaVersion Parse(this string text) => SchemaVersion.Parse(text);
    }
}
