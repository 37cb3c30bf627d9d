// Stand-in for the Updater Application Block (Microsoft.ApplicationBlocks.Updater), an outside library
// that no registry serves: only the members SyteVia.ClientUpdater.Library calls, read from a manifest's XML.
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// An update manifest: the application it updates and the files it carries.
    /// </summary>
    public class Manifest
    {
        /// <summary>Gets the application part of the manifest.</summary>
        public ApplicationManifest Application { get; private set; }

        /// <summary>Gets the files of the manifest.</summary>
        public List<FileManifest> Files { get; private set; }

        /// <summary>Gets the manifest's version (its "version" attribute).</summary>
        public string Version { get; private set; }

        /// <summary>
        /// Reads a manifest: &lt;manifest version=".."&gt;&lt;application&gt;&lt;startCommand/&gt;&lt;properties/&gt;&lt;/application&gt;&lt;files&gt;&lt;file source=".."/&gt;&lt;/files&gt;&lt;/manifest&gt;.
        /// </summary>
        public static Manifest Load(XmlDocument document)
        {
            var root = document.DocumentElement;
            var manifest = new Manifest { Files = new List<FileManifest>(), Version = root.GetAttribute("version") };
            var application = root["application"];
            if (application != null)
            {
                manifest.Application = new ApplicationManifest
                {
                    StartCommand = application["startCommand"] != null ? application["startCommand"].InnerText : null,
                    Any = application["properties"]
                };
            }
            foreach (XmlElement file in root.SelectNodes("files/file"))
            {
                manifest.Files.Add(new FileManifest { Source = file.GetAttribute("source") });
            }
            return manifest;
        }
    }

    /// <summary>
    /// The application part of a manifest.
    /// </summary>
    public class ApplicationManifest
    {
        /// <summary>Gets or sets the command that starts the application.</summary>
        public string StartCommand { get; set; }

        /// <summary>Gets or sets the extra properties element.</summary>
        public XmlElement Any { get; set; }
    }

    /// <summary>
    /// A file of a manifest.
    /// </summary>
    public class FileManifest
    {
        /// <summary>Gets or sets the file's source path.</summary>
        public string Source { get; set; }
    }
}

namespace Microsoft.ApplicationBlocks.Updater.Configuration
{
    /// <summary>
    /// The configuration of an activation processor.
    /// </summary>
    public class ActivationProcessorProviderData
    {
        /// <summary>Gets or sets the extra properties element.</summary>
        public XmlElement AnyElement { get; set; }
    }
}
