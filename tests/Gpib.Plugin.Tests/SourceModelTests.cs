/*
 * Tests the GPIB source model end to end. It opens the sample VI, compiles each node, and saves
 * and reopens files. It checks that the loader refuses unsupported version stamps and elements in
 * an unknown namespace. It also covers how a node's geometry changes between icon and list views
 * and what defaults unwired inputs take. Files written for saving or refusal tests go to temp
 * paths from Path.GetTempFileName.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.Gpib.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using Xunit;

namespace Gpib.Plugin.Tests
{
    public class SourceModelTests
    {
        [Fact]
        public void AllNodesOpenFromOneFile_AndEachCompilesToItsOwnLegacyPrimitive()
        {
            var vi = Host.OpenSample();

            // The sample is expected to contain 41 distinct node types.
            Assert.Equal(41, vi.Nodes.Select(n => n.GetType()).Distinct().Count());
            var resourceIds = vi.Nodes.Cast<Node>().Select(node =>
            {
                // Each node's XML element name must equal its class name, so renaming a class
                // changes the file format.
                Assert.Equal(node.GetType().Name, node.XmlElementName.LocalName);
                Assert.Equal("http://www.ni.com/Gpib", node.XmlElementName.NamespaceName);
                var compiled = DfirCompiler.Compile(node);
                // Compilation must pair each node with a primitive named after it plus
                // "Primitive". The primitive's ResourceId, read by reflection, must match the one
                // on the legacy primitive.
                Assert.Equal(compiled.Primitive.GetType().Name, node.GetType().Name + "Primitive");
                Assert.Equal((int)compiled.Primitive.GetType().GetProperty("ResourceId").GetValue(compiled.Primitive), compiled.LegacyPrimitive.ResourceId);
                Assert.Equal(node.Terminals.Count(), compiled.LegacyPrimitive.Terminals.Count);
                return compiled.LegacyPrimitive.ResourceId;
            }).ToList();
            // Matching the 41 types, 41 distinct IDs mean no two nodes in the sample compile to
            // the same legacy resource ID.
            Assert.Equal(41, resourceIds.Distinct().Count());
        }

        [Fact]
        public void SaveAndReopen_KeepsTheNodesAndTheIoMode()
        {
            var vi = Host.OpenSample();
            // Both IO modes are set away from their default and PPoll is moved, so a round trip
            // that dropped these values would show.
            vi.Node<GpibRead>().AsyncIo = false;
            vi.Node<GpibWrite>().AsyncIo = false;
            vi.Node<PPoll>().Left = 300;
            string path = Path.GetTempFileName();

            Host.SourceFile.Save(vi, path);
            // Reads the saved XML directly, so the version stamp is checked independently of the
            // loader.
            var stamp = XDocument.Load(path).Root.Element("Namespace");
            var reopened = Host.SourceFile.Load(path);

            Assert.Equal("19.5.0f0", (string)stamp.Attribute("Version"));
            // Node types must come back in the same order, not just the same set.
            Assert.Equal(vi.Nodes.Select(n => n.GetType()), reopened.Nodes.Select(n => n.GetType()));
            Assert.False(reopened.Node<GpibRead>().AsyncIo);
            Assert.False(reopened.Node<GpibWrite>().AsyncIo);
            Assert.Equal(300, reopened.Node<PPoll>().Left);
            // Compiling the reopened node must still produce exactly one attribute, carrying the
            // saved false IO mode.
            Assert.Equal(false, DfirCompiler.Compile(reopened.Node<GpibWrite>()).LegacyPrimitive.Attributes.Single().Value);
        }

        [Theory]
        [InlineData("16.0.0f0")]
        [InlineData("17.0.0b2")]
        [InlineData("19.5.0f1")]
        public void FileStampedOutsideTheSchemasVersions_IsRefused(string version)
        {
            string path = Path.GetTempFileName();
            // Replace rewrites every occurrence of the stamp text in the sample, not only the
            // Namespace attribute.
            File.WriteAllText(path, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "sample.gvi")).Replace("19.5.0f0", version));

            var error = Assert.Throws<InvalidDataException>(() => Host.SourceFile.Load(path));
            // The refusal message must name the offending version.
            Assert.Contains(version, error.Message);
        }

        [Fact]
        public void ElementThatNoFactoryServes_IsRefused()
        {
            string path = Path.GetTempFileName();
            // The Send element sits in a different XML namespace from the declared one, so no
            // factory serves it and loading must fail with its name in the message.
            File.WriteAllText(path, "<VirtualInstrument><Namespace Name=\"http://www.ni.com/Gpib\" Version=\"17.0.0f0\" /><BlockDiagram>"
                + "<Send xmlns=\"http://www.vendor.example/Gpib\" /></BlockDiagram></VirtualInstrument>");

            var error = Assert.Throws<InvalidDataException>(() => Host.SourceFile.Load(path));
            Assert.Contains("Send", error.Message);
        }

        [Fact]
        public void ListViewAndBackToIconView_GivesTheNodesOwnIconGeometry()
        {
            // Created without a parent, the node is positioned at Left 50 in icon view, and its
            // bounds and terminal hotspots are recorded for comparison.
            var node = AllSpoll.Create(null);
            node.Left = 50;
            node.Template = ViewElementTemplate.Icon;
            var iconBounds = node.Bounds;
            var iconHotspots = node.Terminals.Select(t => t.Hotspot).ToList();

            node.Template = ViewElementTemplate.List;
            // List view takes the shared list width and moves the hotspots.
            Assert.Equal(Node.ListViewWidth, node.Bounds.Width);
            Assert.NotEqual(iconHotspots, node.Terminals.Select(t => t.Hotspot));

            node.Template = ViewElementTemplate.Icon;
            // The recorded icon bounds are 40 by 40 at (50, 0), and switching back must restore
            // both them and every hotspot.
            Assert.Equal(new SMRect(50, 0, 40, 40), iconBounds);
            Assert.Equal(iconBounds, node.Bounds);
            Assert.Equal(iconHotspots, node.Terminals.Select(t => t.Hotspot));
        }

        [Fact]
        public void UnwiredInputs_TakeTheNodesDefaults()
        {
            var init = GpibInitialization.Create(null);
            // ToDictionary throws on repeated names, so this also requires the node's terminal
            // names to be unique.
            var defaults = init.Terminals.ToDictionary(t => t.Name, t => init.GetDefaultValueForTerminal(t));
            Assert.Equal(true, defaults["require re-addressing"]);
            Assert.Equal(true, defaults["assert REN with IFC"]);
            Assert.Equal(true, defaults["IST bit sense"]);
            Assert.Equal(true, defaults["system controller"]);
            Assert.Equal(false, defaults["disallow DMA"]);
            Assert.Equal(string.Empty, defaults["address string"]);

            var setTimeOut = SetTimeOut.Create(null);
            // An unwired "new timeout" input defaults to 10000.
            Assert.Equal(10000, setTimeOut.GetDefaultValueForTerminal(setTimeOut.Terminals.Single(t => t.Name == "new timeout")));
        }
    }
}
