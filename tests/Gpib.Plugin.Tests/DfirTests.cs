/*
 * Tests how GPIB primitives decompose into a single legacy primitive node and which runtime flags
 * they declare. A shared helper runs each primitive's decomposition onto a fresh diagram and
 * returns the one legacy node it produces. The tests compare that node's resource ID, attributes
 * and terminals with the source primitive. They also check the bounds of the static terminal-data
 * lookup.
 */
using System;
using System.Linq;
using NationalInstruments.Dfir;
using NationalInstruments.Dfir.Plugin;
using NationalInstruments.Gpib.Dfir;
using NationalInstruments.NativeTarget.Compiler.Dfir;
using Xunit;

namespace Gpib.Plugin.Tests
{
    public class DfirTests
    {
        /// <summary>
        /// Blocks on DecomposeAsync so the tests stay synchronous, passing null and a default value
        /// for the last two arguments. Single() throws if decomposition yields no legacy node or
        /// more than one.
        /// </summary>
        private static LegacyPrimitiveNode Decompose(PluginNode primitive, DecompositionTerminalAssociator associator)
        {
            var decomposed = new Diagram();
            primitive.DecomposeAsync(decomposed, associator, null, default).GetAwaiter().GetResult();
            return decomposed.Nodes.OfType<LegacyPrimitiveNode>().Single();
        }

        [Fact]
        public void Decompose_GivesLegacyPrimitiveWithResourceIdAndAssociatedTerminals()
        {
            var diagram = new Diagram();
            PluginNode[] primitives = { SendPrimitive.Create(diagram), PPollPrimitive.Create(diagram), SendCmdsPrimitive.Create(diagram), FindRQSPrimitive.Create(diagram) };
            // Paired with primitives by index, so both arrays must keep the same order.
            int[] resourceIds = { 1977, 1969, 1978, 1966 };

            for (int p = 0; p < primitives.Length; p++)
            {
                // A fresh associator per primitive keeps one primitive's terminal mappings from
                // being looked up for another.
                var associator = new DecompositionTerminalAssociator();
                var legacy = Decompose(primitives[p], associator);

                Assert.Equal(resourceIds[p], legacy.ResourceId);
                Assert.Equal(resourceIds[p], legacy.TypeSpecificData.ResourceId);
                Assert.Equal(primitives[p].Terminals.Count, legacy.Terminals.Count);
                for (int i = 0; i < legacy.Terminals.Count; i++)
                {
                    // The i-th terminal of the primitive must map to the i-th legacy terminal, so
                    // terminal order has to survive decomposition, along with direction and the
                    // same data type instance.
                    Assert.Same(legacy.Terminals[i], associator.GetAssociatedTerminal(primitives[p].Terminals[i]));
                    Assert.Equal(primitives[p].Terminals[i].Direction, legacy.Terminals[i].Direction);
                    Assert.Same(primitives[p].Terminals[i].DataType, legacy.Terminals[i].DataType);
                }
            }
        }

        [Fact]
        public void GpibReadDecomposition_CarriesIoModeAsAioAttribute_ThroughACopy()
        {
            var read = GpibReadPrimitive.Create(new Diagram());
            Assert.True(read.AsyncIo);
            // Flipping the default true to false before copying proves that Copy carries the IO
            // mode, not merely that a new primitive starts with it.
            read.AsyncIo = false;
            var copy = (GpibReadPrimitive)read.Copy(new Diagram(), new NodeCopyInfo());

            var legacy = Decompose(copy, new DecompositionTerminalAssociator());

            Assert.Equal(1951, legacy.ResourceId);
            Assert.Equal(8, legacy.Terminals.Count);
            // Exactly one attribute keyed "aIO" must exist, and it holds the copied false.
            Assert.Equal(false, Assert.Single(legacy.Attributes, a => a.Key == "aIO").Value);
        }

        [Fact]
        public void BusPrimitives_AreSideEffectingAndNeitherHoistedNorInvariant()
        {
            var diagram = new Diagram();
            PluginNode[] primitives = { GpibWaitPrimitive.Create(diagram), GpibStatusPrimitive.Create(diagram), GpibMiscPrimitive.Create(diagram), GpibInitializationPrimitive.Create(diagram) };
            foreach (var primitive in primitives)
            {
                // HasFlag on the combined value passes only when both side effects and an error
                // input are declared.
                Assert.True(primitive.RuntimeBehavior.HasFlag(RuntimeBehaviorFlags.HasSideEffects | RuntimeBehaviorFlags.HasErrorInput));
                Assert.False(primitive.RuntimeBehavior.HasFlag(RuntimeBehaviorFlags.HoistEligible));
                Assert.False(primitive.RuntimeBehavior.HasFlag(RuntimeBehaviorFlags.InvariantMask));
            }
        }

        [Fact]
        public void TerminalData_OutsideTheListIsRefused()
        {
            Assert.Equal("error out", GpibClearPrimitive.GetStaticTypeSpecificTerminalData(0).Name);
            // Index 0 is the first entry, while 4 and -1 both fall outside the list and must throw
            // instead of returning data.
            Assert.Throws<ArgumentOutOfRangeException>(() => GpibClearPrimitive.GetStaticTypeSpecificTerminalData(4));
            Assert.Throws<ArgumentOutOfRangeException>(() => SendCmdsPrimitive.GetStaticTypeSpecificTerminalData(-1));
        }
    }
}
