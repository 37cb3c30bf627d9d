using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SelroRex.InstallNorton
{
    /// <summary>
    /// The free disk space and memory of this computer, as the Norton requirements check reads them.
    /// </summary>
    public class ComputerInfo
    {
        #region Constructors

        /// <summary>
        /// Reads the free space of the ready drives and the installed memory.
        /// </summary>
        public ComputerInfo()
        {
            // Keys ignore case, so a root such as "c:\" finds the entry stored as "C:\".
            this.FreeHDSpace = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // A drive that is not ready throws on AvailableFreeSpace, so it is skipped and
                // gets no entry at all.
                if (drive.IsReady)
                {
                    this.FreeHDSpace[drive.RootDirectory.FullName] = drive.AvailableFreeSpace;
                }
            }

            // Mono's counter of the installed physical memory (read from /proc/meminfo on Linux)
            using (PerformanceCounter counter = new PerformanceCounter("Mono Memory", "Total Physical Memory"))
            {
                // RawValue is taken as is, with no scaling applied.
                this.Memory = counter.RawValue;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The free bytes of each drive, by drive root (e.g. "C:\" or "/").
        /// </summary>
        public Dictionary<string, long> FreeHDSpace { get; private set; }

        /// <summary>
        /// The installed physical memory in bytes.
        /// </summary>
        public long Memory { get; private set; }

        #endregion
    }
}
