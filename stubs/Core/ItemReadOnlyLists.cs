// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System.Collections.ObjectModel;

namespace NationalInstruments.Core
{
    /// <summary>A read-only list of two items.</summary>
    public class TwoItemReadOnlyList<T> : ReadOnlyCollection<T>
    {
        /// <summary>Creates the list.</summary>
        public TwoItemReadOnlyList(T item0, T item1) : base(new[] { item0, item1 }) { }
    }

    /// <summary>A read-only list of four items.</summary>
    public class FourItemReadOnlyList<T> : ReadOnlyCollection<T>
    {
        /// <summary>Creates the list.</summary>
        public FourItemReadOnlyList(T item0, T item1, T item2, T item3) : base(new[] { item0, item1, item2, item3 }) { }
    }

    /// <summary>A read-only list of five items.</summary>
    public class FiveItemReadOnlyList<T> : ReadOnlyCollection<T>
    {
        /// <summary>Creates the list.</summary>
        public FiveItemReadOnlyList(T item0, T item1, T item2, T item3, T item4) : base(new[] { item0, item1, item2, item3, item4 }) { }
    }

    /// <summary>A read-only list of six items.</summary>
    public class SixItemReadOnlyList<T> : ReadOnlyCollection<T>
    {
        /// <summary>Creates the list.</summary>
        public SixItemReadOnlyList(T item0, T item1, T item2, T item3, T item4, T item5) : base(new[] { item0, item1, item2, item3, item4, item5 }) { }
    }
}
