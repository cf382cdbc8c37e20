// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.Generic;
using NationalInstruments.CommonModel;

namespace NationalInstruments.Dfir
{
    /// <summary>Groups of legacy primitives.</summary>
    public enum PrimitiveGroup
    {
#pragma warning disable CS1591
        Builtin,
        File,
        Function,
        Gpib,
        Instrument,
        Library,
        LVInternal,
        Network,
#pragma warning restore CS1591
    }

    /// <summary>How a legacy primitive is implemented.</summary>
    public enum FunctionalityImplementation
    {
    }

    /// <summary>The data that the runtime needs to find and run a legacy primitive.</summary>
    public sealed class TypeSpecificPrimitiveData
    {
        /// <summary>Creates the data.</summary>
        public TypeSpecificPrimitiveData(
            PrimitiveGroup primitiveGroup,
            int tagValue,
            string friendlyName,
            int resourceId,
            int stringResourceId,
            int descriptionResourceId,
            int iconResourceId,
            int groupIcon32ResourceId,
            int groupIcon16ResourceId,
            int maxInputHandleCount,
            bool hasErrorCase,
            IReadOnlyList<CommonPluginNodeTerminalInfo> terminals,
            bool isDynamic,
            bool isInterruptible,
            bool allowMultipleInstancesInReentrantClone)
        {
            PrimitiveGroup = primitiveGroup;
            FriendlyName = friendlyName;
            ResourceId = resourceId;
        }

        /// <summary>Creates the data, with a functionality implementation in place of the input handle count.</summary>
        public TypeSpecificPrimitiveData(
            PrimitiveGroup primitiveGroup,
            int tagValue,
            string friendlyName,
            int resourceId,
            int stringResourceId,
            int descriptionResourceId,
            int iconResourceId,
            int groupIcon32ResourceId,
            int groupIcon16ResourceId,
            FunctionalityImplementation maxInputHandleCount,
            bool hasErrorCase,
            IReadOnlyList<CommonPluginNodeTerminalInfo> terminals,
            bool isDynamic,
            bool isInterruptible,
            bool allowMultipleInstancesInReentrantClone)
            : this(primitiveGroup, tagValue, friendlyName, resourceId, stringResourceId, descriptionResourceId, iconResourceId,
                  groupIcon32ResourceId, groupIcon16ResourceId, (int)maxInputHandleCount, hasErrorCase, terminals, isDynamic,
                  isInterruptible, allowMultipleInstancesInReentrantClone)
        {
        }

        /// <summary>Gets the primitive's group.</summary>
        public PrimitiveGroup PrimitiveGroup { get; }

        /// <summary>Gets the primitive's name.</summary>
        public string FriendlyName { get; }

        /// <summary>Gets the primitive's resource id.</summary>
        public int ResourceId { get; }
    }
}
