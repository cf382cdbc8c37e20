using System.ComponentModel.Composition;
using System.Reflection;
using Foundation;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Gpib.SourceModel
{
    /// <summary>
    /// Preserve keeps every member through linking. Shared gives one schema instance per
    /// composition container.
    /// </summary>
    [PreserveAttribute(AllMembers = true)]
    [ParsableNamespaceSchema(GpibNamespaceSchema.ParsableNamespaceName, GpibNamespaceSchema.CurrentVersion)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal sealed class GpibNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// Namespace name for Gpib
        /// </summary>
        public const string ParsableNamespaceName = "http://www.ni.com/Gpib";

        /// <summary>
        /// Feature set name for Gpib.
        /// </summary>
        public const string ParsableFeatureSetName = "Gpib";

        /// <summary>
        /// The Version for this NamespaceSchema.
        /// </summary>
        public const string CurrentVersion = "19.5.0f0";

        /// <summary>
        /// Initializes a new instance of the GpibNamespaceSchema class.
        /// </summary>
        public GpibNamespaceSchema()
            : base(Assembly.GetExecutingAssembly())
        {
            Version = CurrentVersion.Parse();
            // Both version strings go through the same Parse, so they must keep the same format.
            OldestCompatibleVersion = "17.0.0f0".Parse();
        }

        /// <summary>Gets the FeatureSetName for this schema.</summary>
        public override string FeatureSetName
        {
            get { return ParsableFeatureSetName; }
        }

        /// <summary>Gets the NamespaceName for this schema.</summary>
        public override string NamespaceName
        {
            // Every GPIB node uses this name in its XmlElementName and factory attribute, so
            // changing it stops saved elements from resolving.
            get { return ParsableNamespaceName; }
        }
    }
}
