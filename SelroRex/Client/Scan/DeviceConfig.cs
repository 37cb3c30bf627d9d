/*
 * Persists a device dictionary to a data file in a subfolder of the common application data path.
 * LoadConfig loads that file, or creates and saves a new config when loading fails or returns
 * nothing. It then records the result as the shared instance that GetInstance returns. Save writes
 * the file only when at least one device is stored and otherwise deletes it. Reload resets to an
 * empty dictionary when none loads. AddDevice and RemoveDevice edit the stored dictionary, first
 * dropping the entries that GetDuplicateDevices returns for the device's class.
 */
namespace SelroRex.Client.Scan
{
    using SyteVia.API.Collections;
    using SyteVia.API.Types;
    using SyteVia.Common;
    using SyteVia.Common.Client;
    using System;

    internal class DeviceConfig : ClientConfigBase
    {
        /// <summary>
        /// Set only by LoadConfig, so GetInstance returns null before the first load.
        /// </summary>
        private static DeviceConfig _Instance;
        private const string FILE_NAME = "DDSM.dat";
        private DeviceDictionary _Devices;

        private DeviceConfig() : base(FILE_NAME)
        {
        }

        public DeviceConfig(DeviceConfig clone) : base(clone)
        {
        }

        public DeviceConfig(string fileDirectory, string fileNameNoExtension) : base(fileDirectory, fileNameNoExtension, FILE_NAME, true)
        {
        }

        public static DeviceConfig GetInstance() =>
            _Instance;

        public static DeviceConfig LoadConfig(string fileDirectory, string fileNameNoExtension)
        {
            DeviceConfig instance = null;
            try
            {
                instance = Load<DeviceConfig>(fileDirectory, fileNameNoExtension);
            }
            catch (Exception exception)
            {
                // A load exception is reported here and not rethrown, so control falls through to
                // creating a fresh config.
                ExceptionUtility.HandleException(exception, "Other");
            }
            if (instance == null)
            {
                instance = CreateInstance<DeviceConfig>(fileDirectory, fileNameNoExtension);
                // Because Save deletes the file when no devices are stored, saving a new config
                // that has no devices removes the file instead of writing one.
                instance.Save();
            }
            _Instance = instance;
            return instance;
        }

        public DeviceDictionary GetDevices() =>
            this._Devices;

        public void SetDevices(DeviceDictionary devices)
        {
            this._Devices = devices;
        }

        protected override string GetConfigFileDirectory() => 
            System.IO.Path.Combine(base.CommonAppDataPath, "DDSM");
        
        public override void Reload()
        {
            base.Reload();
            if (this.GetDevices() != null)
            {
                return;
            }
            // When the base reload leaves no dictionary, the file is deleted and an empty
            // dictionary is set, so later GetDevices callers get a non-null value.
            this.Delete();
            this.SetDevices(new DeviceDictionary());
        }

        public override void Save()
        {
            // For example, a dictionary whose Devices array has length 0 goes to Delete, exactly
            // like a null dictionary.
            if (this.GetDevices() != null && this.GetDevices().Devices != null && this.GetDevices().Devices.Length != 0)
            {
                base.Save();
                return;
            }
            this.Delete();
        }

        public DeviceDictionary Normalize(DeviceDictionary foundDevices) => 
            foundDevices;

        public void AddDevice(DeviceDictionary currentDevices, Device deviceToChange)
        {
            // Devices without DriverUpdateValues are ignored and not stored.
            if (deviceToChange.DriverUpdateValues == null)
            {
                return;
            }
            // The class is resolved against the caller's dictionary; if it yields null, nothing is
            // added.
            string key = currentDevices.GetDeviceClass(deviceToChange);
            if (key == null)
            {
                return;
            }
            Device[] devices = this.GetDevices()[key];
            // Stored entries in that class that match the device are removed before the add, so
            // the new device takes their place.
            foreach (Device duplicate in DeviceDictionary.GetDuplicateDevices(devices, deviceToChange))
            {
                this.GetDevices().Remove(duplicate);
            }
            this.GetDevices().Add(key, deviceToChange);
        }

        public void RemoveDevice(DeviceDictionary currentDevices, Device deviceToChange)
        {
            // Unlike AddDevice, the class here is looked up in the stored dictionary.
            string deviceClass = this.GetDevices().GetDeviceClass(deviceToChange);
            if (deviceClass != null)
            {
                Device[] devices = this.GetDevices()[deviceClass];
                Device[] duplicates = DeviceDictionary.GetDuplicateDevices(devices, deviceToChange);
                foreach (Device duplicate in duplicates)
                {
                    this.GetDevices().Remove(duplicate);
                    currentDevices.FindDevice(duplicate);
                }
            }
            // The device itself is removed even when no class was found for it.
            this.GetDevices().Remove(deviceToChange);
        }
    }
}
