/*
 * Round-trip tests for the product and download configuration files, per-user settings, the
 * download manager's file list and starter file, the XML reader and writer helpers, and the
 * type-checked serializer. Most tests write a fresh temp file from TempFile, load it, change
 * values, save, and load again to prove the values persist. The user settings and download list
 * tests instead use a product name made unique with a Guid, so they never share stored state with
 * other runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using SelroRex.Configuration;
using SelroRex.Library;
using SyteVia.API.Types;
using SyteVia.Common.Client;
using SyteVia.Common.Serialization;
using SyteVia.DownloadManager.Configuration;
using SyteVia.DownloadManager.Library;
using Xunit;
using DmLaunchParms = SyteVia.DownloadManager.Library.LaunchParms;

namespace SelroRex.Tests
{
    /// <summary>Configuration, user settings and the download manager file list.</summary>
    public class ConfigurationTests
    {
        private static string TempFile()
        {
            // A Guid name keeps tests and runs from colliding; only the path is built here, and no
            // file is created.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            return path;
        }

        [Fact]
        public void CalnelioConfigIsSavedAndLoadedAgain()
        {
            // Load gets the bare name, so the later FileFullName assert checks that the name is
            // resolved against the current folder.
            var path = Path.GetFileName(TempFile());   // a bare file name: the file is in the current folder
            System.IO.File.WriteAllText(path, "<config><productName>Calnelio</productName></config>");
            var config = CALNELIOConfig.Load(path);
            Assert.Equal("Calnelio", config.ProductName);
            // A key absent from the file comes back as its default placeholder, so a partial file
            // still loads.
            Assert.Equal("YOUR_API_KEY", config.APIKey);
            config.APIKey = "key-1";
            config.ScanDelay = 250;
            config.ManifestURL = "http://127.0.0.1:1/manifest.xml";
            // Save gets no path and writes back to the file the config was loaded from, which the
            // second Load then reads.
            config.Save();
            var loaded = CALNELIOConfig.Load(path);
            Assert.Equal("key-1", loaded.APIKey);
            Assert.Equal(250, loaded.ScanDelay);
            Assert.Equal("http://127.0.0.1:1/manifest.xml", loaded.ManifestURL);
            Assert.Equal(Path.GetFullPath(path), loaded.FileFullName);
            File.Delete(path);
        }

        [Fact]
        public void BrokenCalnelioConfigFallsBackToDefaults()
        {
            var path = TempFile();
            // The XML is truncated: Load is expected to recover with default values instead of
            // throwing, and still to make the result the shared Instance.
            System.IO.File.WriteAllText(path, "<config><apiKey>");
            var config = CALNELIOConfig.Load(path);
            Assert.Equal("YOUR_API_KEY", config.APIKey);
            Assert.Equal("calnelio.lic", config.LicenseFileName);
            Assert.Same(config, CALNELIOConfig.Instance);
        }

        [Fact]
        public void DmConfigIsSavedAndLoadedAgain()
        {
            var path = TempFile();
            System.IO.File.WriteAllText(path, "<config />");
            var config = DMConfig.Load(path);
            // An empty config element yields the default of one download at a time.
            Assert.Equal(1, config.MaxDownloads);
            config.MaxDownloads = 3;
            config.Save();
            Assert.Equal(3, DMConfig.Load(path).MaxDownloads);
        }

        [Fact]
        public void UserSettingsAreKeptAcrossInstances()
        {
            string product = "Test" + Guid.NewGuid().ToString("N");
            var settings = new CalnelioUserSettings("SelroRex", product);
            // A product name that was never used has no stored settings, so FirstRun starts true.
            Assert.True(settings.FirstRun);
            settings.FirstRun = false;
            settings.LastRectangle = "1,2,300,400";
            settings.MachineHeuristics = new MachineHeuristics { MatchType = MachineHeuristics.MatchTypes.Partial };
            settings.Save();

            // A second instance for the same names reads what Save wrote, including the nested
            // heuristics object.
            var again = new CalnelioUserSettings("SelroRex", product);
            Assert.False(again.FirstRun);
            Assert.Equal("1,2,300,400", again.LastRectangle);
            Assert.Equal(MachineHeuristics.MatchTypes.Partial, again.MachineHeuristics.MatchType);
        }

        private static FileDownloadEx NewFile(string name)
        {
            // Each file gets its own driver Guid, which the list uses as its identity for removal
            // and for duplicate checks.
            return new FileDownloadEx(new FileDownload { DownloadURI = "http://127.0.0.1/" + name, Name = name, Size = 10 }) { DriverGuid = Guid.NewGuid() };
        }

        [Fact]
        public void DownloadListAddsRemovesAndMovesFiles()
        {
            var path = TempFile();
            FileDownloadEx a = NewFile("a"), b = NewFile("b"), c = NewFile("c");
            DmHelper.AddDownloadManagerFiles(path, new[] { a, b, c });
            // Moving c to the top shifts the others down in their order, so a,b,c becomes c,a,b.
            DmHelper.MoveFileDownloadTop(path, c);
            Assert.Equal(new[] { "c", "a", "b" }, DmHelper.GetDownloadManagerFiles(path).ConvertAll(f => f.Name));
            // Removal goes by driver Guid, not by name or position.
            DmHelper.RemoveDownloadManagerFile(path, a.DriverGuid);
            var files = DmHelper.GetDownloadManagerFiles(path);
            Assert.Equal(new[] { "c", "b" }, files.ConvertAll(f => f.Name));
            // DownloadURI is checked after the removal to show that the remaining entries keep
            // their fields, not only their names.
            Assert.Equal("http://127.0.0.1/b", files[1].DownloadURI);
        }

        [Fact]
        public void DownloadListReadsPlainAndEncryptedFiles()
        {
            var path = TempFile();
            DmHelper.SaveDownloadManagerFiles(path, new List<FileDownloadEx> { NewFile("x") });
            // The root element name is missing from the saved text, which shows that the default
            // save does not write plain XML.
            Assert.DoesNotContain("DownloadManagerFiles", System.IO.File.ReadAllText(path));
            // With false as the second argument, the reader is expected to read both this saved
            // file and the hand-written plain XML below.
            Assert.Equal("x", DmHelper.GetDownloadManagerFiles(path, false)[0].Name);

            var plain = TempFile();
            // Hand-written XML using the lower camel case element names that the reader expects.
            System.IO.File.WriteAllText(plain, "<DownloadManagerFiles><FileDownloadEx><name>y</name><downloadURI>http://h/y</downloadURI><status>Queued</status><driverGuid>" + Guid.NewGuid() + "</driverGuid><sequence>0</sequence></FileDownloadEx></DownloadManagerFiles>");
            Assert.Equal("y", DmHelper.GetDownloadManagerFiles(plain, false)[0].Name);
        }

        [Fact]
        public void DownloadListKeepsOneEntryPerDriver()
        {
            var path = TempFile();
            FileDownloadEx a = NewFile("a"), b = NewFile("b");
            // Giving b the same driver Guid as a makes the two duplicates, and only the first one
            // saved is kept.
            b.DriverGuid = a.DriverGuid;
            DmHelper.SaveDownloadManagerFiles(path, new List<FileDownloadEx> { a, b });
            Assert.Equal("a", Assert.Single(DmHelper.GetDownloadManagerFiles(path)).Name);
        }

        [Fact]
        public void DownloadFilesListIsKeptInItsConfigFile()
        {
            string product = "Test" + Guid.NewGuid().ToString("N");
            var list = DmFileDownloads.Load("SelroRex", product);
            // AddFileDownload is expected to save at once, since the second Load sees the entry
            // without any Save call.
            list.AddFileDownload(NewFile("d"));
            var again = DmFileDownloads.Load("SelroRex", product);
            Assert.Equal("d", Assert.Single(again.FileDownloads).Name);
        }

        [Fact]
        public void CopyOfAListLoadedFromAPathIsSavedToThatPath()
        {
            var path = TempFile();
            File.WriteAllText(path, "<config />");
            // The copy constructor must keep the source's file path, because adding to the copy
            // has to write to path for the reload to find the entry.
            var copy = new DmFileDownloads(ClientConfigBase.Load<DmFileDownloads>(path));
            copy.AddFileDownload(NewFile("e"));
            Assert.Equal("e", Assert.Single(ClientConfigBase.Load<DmFileDownloads>(path).FileDownloads).Name);
        }

        [Fact]
        public void XmlReaderHelperReadsTextContentAndObjectsUpToTheirEnd()
        {
            // Fragment conformance allows three top-level elements without a single root.
            var reader = XmlReader.Create(new StringReader("<v>text</v><b><string>x</string></b><c />"), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
            var helper = new XmlReaderHelper(reader);
            reader.MoveToContent();
            // Returns the element's text content as an object and moves past the element.
            Assert.Equal("text", helper.ReadElementContentAsObject("v"));
            helper.ReadStartElement("b");
            Assert.Equal("x", helper.ReadElementAsObject("string", typeof(string)));
            Assert.Equal("EndElement b", reader.NodeType + " " + reader.Name);   // the end of b is left to its reader
        }

        [Fact]
        public void SafeXmlTextWriterWritesANullValueAsEmpty()
        {
            var text = new StringWriter();
            // Disposing the writer at the end of the using block flushes it before the text is
            // compared.
            using (var writer = new SafeXmlTextWriter(text))
            {
                writer.WriteStartElement("a");
                writer.WriteAttributeString("b", null);
                writer.WriteEndElement();
            }
            Assert.Equal("<a b=\"\" />", text.ToString());
        }

        [Fact]
        public void SerializerLoadsOnlyTheTypeAsked()
        {
            var path = TempFile();
            var saved = new ApplicationException("outer", new IOException("inner"));
            // A Uri stored in Data checks that data values other than strings survive the round
            // trip.
            saved.Data["URI"] = new Uri("http://127.0.0.1/");
            Serializer.Serialize(saved, path);
            Assert.Equal("http://127.0.0.1/", Serializer.Deserialize<Exception>(path).Data["URI"].ToString());
            Serializer.Serialize(new Version(1, 2), path);
            // The file now holds a Version, so asking for an Exception must throw
            // SerializationException; Deserialize checks the stored type rather than casting
            // blindly.
            Assert.Throws<SerializationException>(() => Serializer.Deserialize<Exception>(path));
        }

        [Fact]
        public void StarterFileHoldsTheDrivers()
        {
            var guid = Guid.NewGuid();
            // The starter file's path is returned, and its XML is read back as launch parameters
            // holding exactly the one driver Guid.
            var path = DmHelper.CreateDownloadManagerStarterFile(new[] { guid });
            Assert.EndsWith(".dwnldmgr", path);
            Assert.Equal(guid, Assert.Single(SyteVia.Common.Serialization.SerializationBase.FromXML<DmLaunchParms>(File.ReadAllText(path)).DriverGuids));
        }
    }
}
