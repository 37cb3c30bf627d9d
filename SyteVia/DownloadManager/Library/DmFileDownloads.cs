/*
 * Keeps an ordered, persisted queue of file downloads as a config file managed by
 * ClientConfigBase, written to XML under the "fileDownloads" element. Load reads the file, or
 * creates an empty instance, and publishes the result as the static Instance. The public add,
 * remove and move methods copy the array into a list and edit it. They re-sort it with Compare,
 * which puts stopped downloads after the others and renumbers Sequence from 0, then write the
 * array back and call Save. After each such change Sequence equals the item's position, which the
 * up and down moves rely on.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SyteVia.Common;
using SyteVia.Common.Client;
using SyteVia.Common.Serialization;
using SyteVia.Common.Types;

#endregion

namespace SyteVia.DownloadManager.Library
{
    public class DmFileDownloads : ClientConfigBase
    {
        private const string FILE_NAME = "DownloadManagerFiles.dat";
        /// <summary>
        /// Set only by Load, so Instance returns null until Load has run, and later Load calls
        /// replace it.
        /// </summary>
        private static DmFileDownloads _instance;

        #region Constructors

        public DmFileDownloads(string distributorName, string productName)
            : base(distributorName, productName, FILE_NAME)
        {
        }

        public DmFileDownloads(DmFileDownloads clone)
            : base(clone)
        {
        }

        private DmFileDownloads()
            : base(FILE_NAME)
        {
        }

        #endregion

        #region Properties

        public static DmFileDownloads Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Methods

        public static DmFileDownloads Load(string distributorName, string productName)
        {
            DmFileDownloads instance = null;

            try
            {
                instance = Load<DmFileDownloads>(distributorName, productName);
            }
            catch (Exception ex)
            {
                ex.HandleException("Other");
                // keep the file that could not be read: the empty list is not saved over it
                instance = CreateInstance<DmFileDownloads>(distributorName, productName);
            }


            // A null result from the base loader gets a fresh instance that is saved at once;
            // unlike the catch branch, there is no existing file here to protect.
            if (instance == null)
            {
                instance = CreateInstance<DmFileDownloads>(distributorName, productName);
                instance.Save();
            }

            if (instance != null)
            {
                // These are set on every instance returned, whether it was loaded or created.
                instance.DistributorName = distributorName;
                instance.ProductName = productName;

                _instance = instance;
            }

            return instance;
        }

        #endregion

        protected override string GetConfigFileDirectory()
        {
            return UserAppDataPath;
        }

        public override void CopyFrom(ICloneable o, CloneParameters parameters)
        {
            base.CopyFrom(o);
            if (!(o is DmFileDownloads))
                return;

            var src = (DmFileDownloads) o;
            // Only the array reference is copied, so both objects share one array and its items.
            // The mutating methods below replace the array instead of editing it, which ends the
            // sharing of the array but not of the items.
            fileDownloads = src.fileDownloads;
        }

        #region Serialisable Config Properties

        [XmlArray("fileDownloads")]
        [XmlArrayItem("fileDownload")]
        public FileDownloadEx[] FileDownloads
        {
            get { return fileDownloads; }
            set { fileDownloads = value; }
        }

        /// <summary>
        /// Starts as an empty array so the list helpers and XML writer have something to work with
        /// before any load.
        /// </summary>
        private FileDownloadEx[] fileDownloads = new FileDownloadEx[0];

        #endregion

        #region File Downloads CRUD

        public void AddFileDownload(FileDownloadEx file)
        {
            if (file == null)
                return;

            // A single item goes through the bulk path so that it gets the same duplicate
            // handling, sorting and save.
            List<FileDownloadEx> items = new List<FileDownloadEx>(1);
            {
                items.Add(file);
            }
            AddFileDownloads(items);
        }

        public void AddFileDownloads(IEnumerable<FileDownloadEx> files)
        {
            if (files == null)
            {
                return;
            }

            // The array is copied into a new list, but the items are the same objects, so Status
            // and Sequence changes made while editing show on them at once.
            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                items = AddToList(items, files);

                FileDownloads = ToArray(items);
                // Every successful change is saved immediately, so the file on disk tracks each
                // edit.
                Save();
            }
        }

        public void RemoveFileDownload(FileDownloadEx file)
        {
            if (file == null)
            {
                return;
            }

            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                items = RemoveFromList(items, file);

                FileDownloads = ToArray(items);
                Save();
            }
        }

        public void RemoveFileDownload(Guid driverGuid)
        {
            // Guid.Empty is treated as "no driver" and ignored without saving.
            if (driverGuid == Guid.Empty)
            {
                return;
            }

            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                items = RemoveFromList(items, driverGuid);

                FileDownloads = ToArray(items);
                Save();
            }
        }

        public void MoveFileDownloadTop(FileDownloadEx file)
        {
            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                items = MoveInList(items, file, 0);

                FileDownloads = ToArray(items);
                Save();
            }
        }

        public void MoveFileDownloadBottom(FileDownloadEx file)
        {
            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                // Count - 1 targets the last slot; if the item is not stopped but stopped items
                // exist, Compare still keeps it ahead of them.
                items = MoveInList(items, file, items.Count - 1);
                FileDownloads = ToArray(items);
                Save();
            }
        }

        public void MoveFileDownloadUp(FileDownloadEx file)
        {
            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                // Uses the Sequence on the passed object, which matches its position only while
                // Sort has kept it current. At Sequence 0 the target is -1, which MoveInList
                // clamps to 0, so nothing moves.
                items = MoveInList(items, file, file.Sequence - 1);

                FileDownloads = ToArray(items);
                Save();
            }
        }

        public void MoveFileDownloadDown(FileDownloadEx file)
        {
            List<FileDownloadEx> items = CreateList(FileDownloads);
            {
                items = MoveInList(items, file, file.Sequence + 1);
                FileDownloads = ToArray(items);
                Save();
            }
        }

        #region Misc Helpers

        /// <summary>
        /// A null or empty array gives an empty list, so the callers never have to check for null.
        /// </summary>
        private List<FileDownloadEx> CreateList(FileDownloadEx[] array)
        {
            if (array == null || array.Length == 0)
                return new List<FileDownloadEx>();

            return new List<FileDownloadEx>(array);
        }

        /// <summary>
        /// Always returns an array, never null, so FileDownloads stays non-null after any edit.
        /// </summary>
        private FileDownloadEx[] ToArray(List<FileDownloadEx> list)
        {
            if (list == null || list.Count == 0)
                return new FileDownloadEx[0];

            return list.ToArray();
        }

        /// <summary>
        /// Sorts in place with Compare, then renumbers. With A(0, Error), B(1, Queued) and C(2,
        /// Queued), the order becomes B, C, A with Sequence 0, 1 and 2.
        /// </summary>
        private static List<FileDownloadEx> Sort(List<FileDownloadEx> list)
        {
            list.Sort(Compare);
            {
                int sequence = 0;
                // The captured counter increases once per item, so Sequence runs from 0 to Count -
                // 1 in the sorted order.
                list.ForEach(delegate(FileDownloadEx item) { item.Sequence = sequence++; });
            }

            return list;
        }

        private List<FileDownloadEx> AddToList(List<FileDownloadEx> list, IEnumerable<FileDownloadEx> items)
        {
            if (list == null)
            {
                list = new List<FileDownloadEx>();
            }

            foreach (FileDownloadEx item in items)
            {
                // When a match already exists, the passed item is discarded and only the stored
                // entry's Status may change.
                FileDownloadEx master = FileDownloadEx.FindFileDownload(list, item);
                if (master == null)
                {
                    item.Status = FileDownloadStatuses.Queued;
                    list.Add(item);
                }
                else
                {
                    // Re-adding a Suspended, Error or SuspendedByAutomation download sets it back
                    // to Queued. A Cancelled download or one in any other status is left as it is.
                    if (master.Status == FileDownloadStatuses.Suspended)
                    {
                        master.Status = FileDownloadStatuses.Queued;
                    }
                    else
                        if (master.Status == FileDownloadStatuses.Error)
                    {
                        master.Status = FileDownloadStatuses.Queued;
                    }
                    else
                        if (master.Status == FileDownloadStatuses.SuspendedByAutomation)
                    {
                        master.Status = FileDownloadStatuses.Queued;
                    }
                }
            }

            list = Sort(list);
            return list;
        }

        private List<FileDownloadEx> RemoveFromList(List<FileDownloadEx> list, FileDownloadEx file)
        {
            // Removal matches by DriverGuid, not by object identity.
            return RemoveFromList(list, file.DriverGuid);
        }

        private List<FileDownloadEx> RemoveFromList(List<FileDownloadEx> list, Guid driverGuid)
        {
            FileDownloadEx item = FileDownloadEx.FindFileDownload(list, driverGuid);

            if (item == null)
            {
                // If nothing matches, the list is returned unsorted, but the caller still writes
                // it back and saves.
                return list;
            }

            list.Remove(item);

            list = Sort(list);

            return list;
        }

        private List<FileDownloadEx> MoveInList(List<FileDownloadEx> list, FileDownloadEx file, int newIndex)
        {
            if (file == null)
            {
                return list;
            }

            return MoveInList(list, file.DriverGuid, newIndex);
        }

        private List<FileDownloadEx> MoveInList(List<FileDownloadEx> list, Guid driverGuid, int newIndex)
        {
            if (list == null)
            {
                return list;
            }

            if (driverGuid == Guid.Empty)
            {
                return list;
            }

            // Out-of-range targets are clamped to the first or last slot rather than rejected.
            if (newIndex < 0)
            {
                newIndex = 0;
            }

            if (newIndex >= list.Count)
            {
                newIndex = list.Count - 1;
            }

            FileDownloadEx file = FileDownloadEx.FindFileDownload(list, driverGuid);
            if (file == null)
            {
                return list;
            }

            // Sorting first makes each index equal its Sequence, which the shifting loop below
            // assumes.
            list = Sort(list);

            int oldIndex = list.IndexOf(file);

            if (oldIndex < 0 || oldIndex == newIndex)
            {
                return list;
            }

            // Assigns new Sequence values so the final Sort produces the move. With five items,
            // moving index 3 to index 1 gives the old items at 1 and 2 the values 2 and 3, and the
            // moved item 1. The order then becomes old 0, 3, 1, 2, 4.
            for (int i = 0; i < list.Count; i++)
            {
                if (i == oldIndex)
                {
                    list[i].Sequence = newIndex;
                }
                else if (newIndex < oldIndex && i >= newIndex && i < oldIndex)
                {
                    list[i].Sequence = i + 1;
                }
                else if (newIndex > oldIndex && i > oldIndex && i <= newIndex)
                {
                    list[i].Sequence = i - 1;
                }
            }

            // The status grouping in Compare still applies, so a stopped item moved to index 0
            // ends up after every item that is not stopped.
            list = Sort(list);

            return list;
        }

        #endregion Misc Helpers

        #endregion File Downloads CRUD

        #region Xml Methods

        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            switch (helper.LocalName)
            {
                case "fileDownloads":
                    // The whole array is replaced by what is read. Any other element name goes to
                    // the base class.
                    fileDownloads = helper.ReadElementAsObject<FileDownloadEx[]>();
                    break;
                default:
                    base.ReadXmlItem(helper);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriterHelper helper)
        {
            // Base elements are written first and the download list last.
            base.WriteXmlElements(helper);

            helper.WriteObject("fileDownloads", FileDownloads);
        }

        #endregion


        /// <summary>
        /// A download counts as stopped when its status is Cancelled, Error, Suspended or
        /// SuspendedByAutomation. Items in the same group are ordered by Sequence.
        /// </summary>
        private static int Compare(FileDownloadEx x, FileDownloadEx y)
        {
            bool xStopped = x.Status == FileDownloadStatuses.Cancelled
                            || x.Status == FileDownloadStatuses.Error
                            || x.Status == FileDownloadStatuses.Suspended
                            || x.Status == FileDownloadStatuses.SuspendedByAutomation;

            bool yStopped = y.Status == FileDownloadStatuses.Cancelled
                            || y.Status == FileDownloadStatuses.Error
                            || y.Status == FileDownloadStatuses.Suspended
                            || y.Status == FileDownloadStatuses.SuspendedByAutomation;

            if (xStopped == yStopped)
            {
                return x.Sequence.CompareTo(y.Sequence);
            }

            // If only x is stopped, 1 places x after y; if only y is stopped, -1 places x first.
            return xStopped ? 1 : -1;
        }
    }
}
