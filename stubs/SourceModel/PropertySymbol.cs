// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NationalInstruments.DynamicProperties
{
    /// <summary>A property that an element type exposes to the host.</summary>
    public sealed class PropertySymbol
    {
        private static readonly Dictionary<Type, List<PropertySymbol>> _symbols = new Dictionary<Type, List<PropertySymbol>>();

        private PropertySymbol(string name, Type valueType, Func<object, object> getter, Action<object, object> setter)
        {
            Name = name;
            ValueType = valueType;
            Getter = getter;
            Setter = setter;
        }

        /// <summary>Gets the property's name.</summary>
        public string Name { get; }

        /// <summary>Gets the type of a value property, or null.</summary>
        public Type ValueType { get; }

        internal Func<object, object> Getter { get; }

        internal Action<object, object> Setter { get; }

        internal static PropertySymbol Register(Type ownerType, string name, Type valueType, Func<object, object> getter, Action<object, object> setter)
        {
            var symbol = new PropertySymbol(name, valueType, getter, setter);
            lock (_symbols)
            {
                if (!_symbols.TryGetValue(ownerType, out var list))
                {
                    _symbols[ownerType] = list = new List<PropertySymbol>();
                }
                list.Add(symbol);
            }
            return symbol;
        }

        /// <summary>Gets the value properties that <paramref name="type"/> and its base types expose.</summary>
        public static IReadOnlyList<PropertySymbol> GetValueProperties(Type type)
        {
            var result = new List<PropertySymbol>();
            for (var t = type; t != null; t = t.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (_symbols)
                {
                    if (_symbols.TryGetValue(t, out var list))
                    {
                        result.AddRange(list.Where(s => s.ValueType != null));
                    }
                }
            }
            return result;
        }
    }
}
