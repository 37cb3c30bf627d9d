/*
 * Static helpers for a client updater. They decide whether debug mode is on from app settings or a
 * "/debug" switch, show exceptions in a message box and optionally keep the last one as XML under
 * the roaming application data folder, and read start and extra entry points plus executable names
 * from an updater manifest. They also find which of those files have live processes or locked
 * files, and force files to be deleted, copied or extracted. The file-name lists from the manifest
 * feed the running-process queries, which rely on IsLiveProcess and the lock test in
 * PrepareFileForReplace. The only shared state is the cached exception log path.
 */
using SyteVia.Common.Serialization;
using Microsoft.ApplicationBlocks.Updater;
using Microsoft.ApplicationBlocks.Updater.Configuration;
using Microsoft.SqlServer.MessageBox;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace SyteVia.ClientUpdater.Library
{
  public static class UpdaterHelper
  {
    private const string DebugArgument = "/debug";
    /// <summary>
    /// Filled on first use by GetExceptionLogPath and shared by every caller afterwards.
    /// </summary>
    private static string exceptionLogPath;

    public static bool IsDebugEnabled()
    {
      string value = ConfigurationManager.AppSettings["DebugMachineNamesEnabled"];
      // The setting counts as enabled only when it is "true" or "yes" in any letter case; a
      // missing or empty value means disabled.
      return !string.IsNullOrEmpty(value) && (string.Compare(value, "true", true) == 0 || string.Compare(value, "yes", true) == 0);
    }

    public static bool IsDebugMachine() => UpdaterHelper.IsMachineListed(Environment.MachineName);

    public static bool IsMachineListed(string machineName)
    {
      string machineNames = ConfigurationManager.AppSettings["DebugMachineNames"];
      // Names may be separated by ';' or ','. They are compared case-insensitively but not
      // trimmed, so "DEVBOX;build" matches "devbox", while "DEVBOX; build" does not match "build".
      return !string.IsNullOrEmpty(machineNames) && machineNames.Split(';', ',').Any(n => string.Compare(n, machineName, true) == 0);
    }

    public static bool HasDebugArgument()
    {
      // Once the machine list is enabled it alone decides, so a "/debug" switch on an unlisted
      // machine is ignored.
      if (UpdaterHelper.IsDebugEnabled())
        return UpdaterHelper.IsDebugMachine();
      string[] args;
      if ((args = Environment.GetCommandLineArgs()) == null || args.Length <= 0)
        return false;
      foreach (string arg in args)
      {
        if (string.Compare(arg, UpdaterHelper.DebugArgument, true) == 0)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns true whenever debug mode is on, even if a debugger is already attached. The message
    /// box only pauses the process until it is dismissed, giving time to attach; it does not check
    /// that a debugger actually attached.
    /// </summary>
    public static bool WaitForDebugger(string caption)
    {
      if (UpdaterHelper.HasDebugArgument())
      {
        if (!Debugger.IsAttached)
        {
          Process currentProcess = Process.GetCurrentProcess();
          MessageBox.Show(string.Format("To debug {0}, please attach debugger to running process ({1})'{2}'", caption, currentProcess.Id.ToString(), currentProcess.ProcessName), caption);
        }
        return true;
      }
      return false;
    }

    public static string GetDebugArguments() => UpdaterHelper.AppendDebugArgument(string.Empty);

    /// <summary>
    /// Passes debug mode on to a launched process: "/debug" is appended when debug mode is on or a
    /// debugger is attached. Example: "a b" becomes "a b /debug"; blank input such as "  " becomes
    /// "  /debug" with no extra space, because the trimmed text is empty.
    /// </summary>
    public static string AppendDebugArgument(string arguments)
    {
      if (!UpdaterHelper.HasDebugArgument() && !Debugger.IsAttached)
        return arguments;
      string result = arguments;
      if (!string.IsNullOrEmpty(result.Trim()))
        result += " ";
      result += UpdaterHelper.DebugArgument;
      return result;
    }

    /// <summary>
    /// Shows the box only; nothing is written to the log file.
    /// </summary>
    public static void LogException(Exception exception) => UpdaterHelper.ShowExceptionBox(exception, false);

    public static void ShowExceptionBox(Exception exception, bool saveToFile)
    {
      if (saveToFile)
        UpdaterHelper.SaveExceptionToFile(exception);
      // Shown with no owner window.
      new ExceptionMessageBox(exception, ExceptionMessageBoxButtons.OK, ExceptionMessageBoxSymbol.Error).Show(null);
    }

    public static void ShowExceptionWithMessage(Exception exception, string message) => UpdaterHelper.WrapAndShowException(exception, message, false);

    public static void WrapAndShowException(Exception exception, string message, bool saveToFile)
    {
      // The message becomes the top-level text and the original exception its inner exception, so
      // the box displays both.
      Exception wrappedException = new ApplicationException(message, exception);
      UpdaterHelper.ShowExceptionBox(wrappedException, saveToFile);
    }

    public static string GetExceptionLogPath()
    {
      // Built once as ClientUpdaterException.xml in the roaming application data folder.
      if (string.IsNullOrEmpty(UpdaterHelper.exceptionLogPath))
        UpdaterHelper.exceptionLogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ClientUpdaterException.xml");
      return UpdaterHelper.exceptionLogPath;
    }

    public static void SaveExceptionToFile(Exception exception)
    {
      try
      {
        string path = UpdaterHelper.GetExceptionLogPath();
        // ForceDeleteFile also kills processes whose name equals the file's base name, here
        // "ClientUpdaterException", if the old file cannot be deleted. Only the latest exception
        // is kept.
        UpdaterHelper.ForceDeleteFile(path);
        Serializer.Serialize(exception, path);
      }
      catch
      {
      }
    }

    public static Exception LoadSavedException()
    {
      try
      {
        string path = UpdaterHelper.GetExceptionLogPath();
        if (File.Exists(path))
          return Serializer.Deserialize<Exception>(path);
      }
      catch
      {
      }
      // Null means either no saved file or a file that failed to deserialize; the file is left in
      // place after loading.
      return null;
    }

    public static string[] GetManifestEntryPoints(Manifest manifest)
    {
      // The start command comes first. AddDistinct leaves the list null when the start command is
      // empty, which is why the end of the method can return null.
      List<string> entryPoints = UpdaterHelper.AddDistinct(manifest.Application.StartCommand, null);
      List<XmlElement> elements = UpdaterHelper.GetApplicationElements(manifest);
      if (elements != null && elements.Count > 0)
      {
        foreach (XmlElement element in elements)
        {
          // GetApplicationElements returns every descendant of the properties element, so an
          // additionalEntryPoints element at any depth is used.
          if (string.Compare(element.Name, "additionalEntryPoints", true) == 0)
            entryPoints = UpdaterHelper.CollectEntryPoints(element, entryPoints);
        }
      }
      if (entryPoints == null)
        return null;
      return entryPoints.ToArray();
    }

    public static string[] GetExecutableFiles(Manifest manifest)
    {
      List<string> executables = new List<string>();
      string[] extensions = new string[4]
      {
        ".exe",
        ".com",
        ".cmd",
        ".bat"
      };
      foreach (FileManifest file in manifest.Files)
      {
        bool isExecutable = false;
        // Only the extension and the bare name are read, so a source of "bin\app.exe" contributes
        // "app.exe".
        FileInfo fileInfo = new FileInfo(file.Source);
        foreach (string extension in extensions)
        {
          if (string.Compare(fileInfo.Extension, extension, true) == 0)
          {
            isExecutable = true;
            break;
          }
        }
        if (isExecutable)
          executables = UpdaterHelper.AddDistinct(fileInfo.Name, executables);
      }
      string[] entryPoints;
      // Entry points are appended even if their extension is not in the list above; duplicates of
      // names already added are skipped.
      if ((entryPoints = UpdaterHelper.GetManifestEntryPoints(manifest)) != null && entryPoints.Length > 0)
      {
        foreach (string entryPoint in entryPoints)
          executables = UpdaterHelper.AddDistinct(entryPoint, executables);
      }
      return executables.ToArray();
    }

    public static List<XmlElement> GetApplicationElements(Manifest manifest)
    {
      if (manifest == null)
        return null;
      // Null when the manifest, its application or its extra XML is missing, or when that XML's
      // root is not a properties element.
      return manifest.Application == null ? null : (manifest.Application.Any == null ? null : UpdaterHelper.GetPropertyElements(manifest.Application.Any));
    }

    public static List<XmlElement> GetProcessorElements(ActivationProcessorProviderData providerData)
    {
      if (providerData == null)
        return null;
      return providerData.AnyElement == null ? null : UpdaterHelper.GetPropertyElements(providerData.AnyElement);
    }

    private static List<XmlElement> GetPropertyElements(XmlElement element)
    {
      if (element == null)
        return null;
      // The properties element itself is excluded; all its descendant elements are returned.
      if (string.Compare(element.Name, "properties", true) == 0)
        return UpdaterHelper.CollectElements(element, false);
      return null;
    }

    /// <summary>
    /// Walks depth-first in document order, and each child is added before its own descendants.
    /// Example: &lt;properties&gt;&lt;a&gt;&lt;b/&gt;&lt;/a&gt;&lt;c/&gt;&lt;/properties&gt; gives
    /// [a, b, c].
    /// </summary>
    private static List<XmlElement> CollectElements(XmlElement element, bool includeSelf)
    {
      if (element == null)
        return null;
      List<XmlElement> elements = new List<XmlElement>();
      if (includeSelf)
        elements.Add(element);
      if (element.ChildNodes != null && element.ChildNodes.Count > 0)
      {
        foreach (XmlNode childNode in element.ChildNodes)
        {
          if (childNode is XmlElement)
          {
            List<XmlElement> childElements = UpdaterHelper.CollectElements((XmlElement) childNode, true);
            if (childElements != null && childElements.Count > 0)
              elements.AddRange(childElements);
          }
        }
      }
      return elements;
    }

    private static List<string> CollectEntryPoints(XmlElement element, List<string> entryPoints)
    {
      if (element == null)
        return entryPoints;
      if (element.HasAttribute("file"))
      {
        // The file attribute is split on ';' and ',' without trimming, so "a.exe, b.exe" yields
        // "a.exe" and " b.exe". Empty pieces are dropped by AddDistinct.
        foreach (string fileName in element.Attributes["file"].Value.Split(';', ','))
          entryPoints = UpdaterHelper.AddDistinct(fileName, entryPoints);
      }
      if (element.HasChildNodes)
      {
        foreach (XmlNode childNode in element.ChildNodes)
        {
          // Recurses only into children whose local name contains "entryPoint" (case-sensitive),
          // such as entryPoint or entryPoints.
          if (childNode is XmlElement && childNode.LocalName.Contains("entryPoint"))
            entryPoints = UpdaterHelper.CollectEntryPoints((XmlElement) childNode, entryPoints);
        }
      }
      return entryPoints;
    }

    /// <summary>
    /// Callers must keep the returned list, because a null list is replaced by a new one. Null or
    /// empty values are skipped, and duplicates are detected case-sensitively.
    /// </summary>
    private static List<string> AddDistinct(string value, List<string> values)
    {
      if (string.IsNullOrEmpty(value))
        return values;
      if (values == null)
        values = new List<string>();
      if (!values.Contains(value))
        values.Add(value);
      return values;
    }

    /// <summary>
    /// Only the last extension is removed: "C:\apps\tool.exe" gives "tool", "archive.tar.gz" gives
    /// "archive.tar", and "README" stays "README".
    /// </summary>
    public static string GetFileNameWithoutExtension(string fileName)
    {
      FileInfo fileInfo = new FileInfo(fileName);
      if (string.IsNullOrEmpty(fileInfo.Extension))
        return fileInfo.Name;
      return fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
    }

    public static string[] GetUniqueBaseNames(string[] fileNames)
    {
      List<string> names = new List<string>();
      if (fileNames != null)
      {
        foreach (string fileName in fileNames)
        {
          if (!string.IsNullOrEmpty(fileName))
          {
            string name = UpdaterHelper.GetFileNameWithoutExtension(fileName);
            // Order of first appearance is kept; uniqueness is case-sensitive.
            if (!string.IsNullOrEmpty(name) && !names.Contains(name))
              names.Add(name);
          }
        }
      }
      return names.ToArray();
    }

    public static int[] GetRunningProcessIds(string[] fileNames, bool excludeCurrentProcess)
    {
      List<int> processIds = new List<int>();
      int id = Process.GetCurrentProcess().Id;
      // Null, not an empty array, is returned for no input, and likewise when no live process is
      // found.
      if (fileNames == null || fileNames.Length <= 0)
        return null;
      foreach (string fileName in fileNames)
      {
        Process[] processesByName;
        // Processes are matched by base name because process names carry no extension.
        if ((processesByName = Process.GetProcessesByName(UpdaterHelper.GetFileNameWithoutExtension(fileName))) != null && processesByName.Length > 0)
        {
          foreach (Process process in processesByName)
          {
            try
            {
              if (excludeCurrentProcess && process.Id == id)
                continue;
              if (processIds.Contains(process.Id))
                continue;
              bool isLive;
              try
              {
                isLive = UpdaterHelper.IsLiveProcess(process);
              }
              catch
              {
                // A liveness check that throws counts the process as running.
                isLive = true;
              }
              if (isLive)
              {
                processIds.Add(process.Id);
              }
            }
            catch (Exception)
            {
            }
          }
        }
      }
      if (processIds.Count <= 0)
        return null;
      return processIds.ToArray();
    }

    public static string[] GetRunningProcessFiles(string[] fileNames, bool excludeCurrentProcess)
    {
      List<string> runningFiles = new List<string>();
      int id = Process.GetCurrentProcess().Id;
      if (fileNames == null || fileNames.Length <= 0)
        return null;
      foreach (string name in fileNames)
      {
        string processName = UpdaterHelper.GetFileNameWithoutExtension(name);
        Process[] processesByName;
        if ((processesByName = Process.GetProcessesByName(processName)) == null || processesByName.Length <= 0)
        {
          // With no process of that name, the file next to this assembly is tested for a lock
          // instead, which also covers non-executable files. This test may briefly move the file
          // away and back.
          if (UpdaterHelper.IsFileInUse(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), name)))
            runningFiles.Add(name);
          continue;
        }
        foreach (Process process in processesByName)
        {
          try
          {
            if (excludeCurrentProcess && process.Id == id)
              continue;
            if (runningFiles.Contains(name))
              continue;
            bool isLive;
            try
            {
              isLive = UpdaterHelper.IsLiveProcess(process);
            }
            catch
            {
              isLive = true;
            }
            if (isLive)
            {
              runningFiles.Add(name);
              // One live process is enough to report the name, so the rest are not checked.
              break;
            }
          }
          catch (Exception)
          {
          }
        }
      }
      if (runningFiles.Count <= 0)
        return null;
      return runningFiles.ToArray();
    }

    public static string[] GetRunningProcessNames(string[] fileNames, bool excludeCurrentProcess)
    {
      // The results are base names without extension, made unique.
      string[] runningFiles = UpdaterHelper.GetRunningProcessFiles(fileNames, excludeCurrentProcess);
      if (runningFiles != null && runningFiles.Length > 0)
        return UpdaterHelper.GetUniqueBaseNames(runningFiles);
      return null;
    }

    public static bool IsLiveProcess(Process process)
    {
      bool isLive;
      try
      {
        // A process that has not exited is live. An exited one still counts as live if its
        // executable file is locked.
        if (process == null)
          isLive = false;
        else if (!process.HasExited)
          isLive = true;
        else
          isLive = UpdaterHelper.IsFileInUse(process.MainModule.FileName);
      }
      catch (Exception) when (process.HasExited)
      {
        isLive = false;
      }
      catch (Exception)
      {
        isLive = true;
      }
      return isLive;
    }

    /// <summary>
    /// True means the file is locked or cannot be moved; a missing file is reported as not in use.
    /// </summary>
    public static bool IsFileInUse(string path) => UpdaterHelper.PrepareFileForReplace(new FileInfo(path));

    public static bool PrepareFileForReplace(FileInfo file)
    {
      if (!file.Exists)
        return false;
      string filePath = file.FullName;
      try
      {
        // File.Open with this overload takes no sharing, so this open fails when any other handle
        // is open on the file.
        using (File.Open(filePath, FileMode.Open, FileAccess.ReadWrite))
        {
        }
      }
      catch (Exception)
      {
        return true;
      }
      try
      {
        bool attributesChanged = false;
        FileAttributes attributes = File.GetAttributes(filePath);
        // ReadOnly and Hidden are cleared and stay cleared afterwards, so the later copy and move
        // are not blocked by them.
        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
        {
          attributes &= ~FileAttributes.ReadOnly;
          attributesChanged = true;
        }
        if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
        {
          attributes &= ~FileAttributes.Hidden;
          attributesChanged = true;
        }
        if (attributesChanged)
          File.SetAttributes(filePath, attributes);
      }
      catch
      {
      }
      string fileName = Path.GetFileName(filePath);
      string directory = Path.GetDirectoryName(filePath);
      // The working folder, UpdaterTemp, sits next to the file. The last finally deletes it
      // recursively, along with anything else inside it.
      string path = Path.Combine(directory, "UpdaterTemp");
      try
      {
        UpdaterHelper.EnsureDirectoryExists(path);
      }
      catch
      {
      }
      if (!Directory.Exists(path))
        return false;
      try
      {
        string backupPath = Path.Combine(path, string.Format("{0}.bak", fileName));
        try
        {
          // The copy does not overwrite. If it fails, the file is reported as in use.
          File.Copy(filePath, backupPath);
        }
        catch
        {
        }
        if (!File.Exists(backupPath))
          return true;
        try
        {
          string movedPath = Path.Combine(path, fileName);
          try
          {
            // A failed move likewise reports the file as in use.
            File.Move(filePath, movedPath);
          }
          catch
          {
          }
          if (!File.Exists(movedPath))
            return true;
          try
          {
            // After a successful move this is normally false, meaning not in use. The value is
            // computed before the finally block puts the file back.
            return File.Exists(filePath);
          }
          finally
          {
            try
            {
              // The file is restored by moving it back; if that fails, it is copied back from the
              // backup.
              File.Move(movedPath, filePath);
            }
            catch
            {
              File.Copy(backupPath, filePath);
            }
          }
        }
        finally
        {
          try
          {
            File.Delete(backupPath);
          }
          catch
          {
          }
        }
      }
      finally
      {
        try
        {
          Directory.Delete(path, true);
        }
        catch
        {
        }
      }
    }

    public static void EnsureDirectoryExists(string directoryPath)
    {
      // A path naming an existing file is replaced by that file's directory; any other path is
      // treated as a directory.
      FileInfo fileInfo = new FileInfo(directoryPath);
      string path;
      if (!fileInfo.Exists)
        path = fileInfo.FullName;
      else
        path = fileInfo.Directory.FullName;
      if (!Directory.GetParent(path).Exists)
        UpdaterHelper.EnsureDirectoryExists(Directory.GetParent(path).FullName);
      if (!Directory.Exists(path))
        Directory.CreateDirectory(path);
    }

    public static void ForceDeleteFile(string path)
    {
      string processName = UpdaterHelper.GetFileNameWithoutExtension(path);
      // Retries with no limit while the file exists and processes named after its base name keep
      // appearing. It stops once the file is gone or no such process exists.
      while (File.Exists(path))
      {
        try
        {
          FileAttributes attributes = File.GetAttributes(path);
          // A file whose attributes are anything other than Normal alone is reset to Normal, which
          // clears read-only and similar flags before deleting.
          if ((attributes & FileAttributes.Normal) != FileAttributes.Normal)
            File.SetAttributes(path, FileAttributes.Normal);
          File.Delete(path);
        }
        catch
        {
        }
        if (File.Exists(path))
        {
          try
          {
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes != null && processes.Length > 0)
            {
              foreach (Process process in processes)
                process.Kill();
            }
            else
              break;
          }
          catch (Exception)
          {
          }
          if (File.Exists(path))
            Thread.Sleep(2000);
        }
      }
    }

    public static string CopyFileToDirectory(string fileName, string targetDirectory) => UpdaterHelper.CopyFileToDirectoryAs(fileName, targetDirectory, fileName);

    /// <summary>
    /// The source is taken from the directory of the executing assembly. The return value is the
    /// full target path, or an empty string when an input is empty or the source is missing. A
    /// missing target name falls back to the source name.
    /// </summary>
    public static string CopyFileToDirectoryAs(string fileName, string targetDirectory, string targetFileName)
    {
      if (string.IsNullOrEmpty(fileName))
        return string.Empty;
      if (string.IsNullOrEmpty(targetDirectory))
        return string.Empty;
      if (string.IsNullOrEmpty(targetFileName))
        targetFileName = fileName;
      UpdaterHelper.EnsureDirectoryExists(targetDirectory);
      string sourcePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
      string targetPath = Path.Combine(targetDirectory, targetFileName);
      if (!File.Exists(sourcePath))
        return string.Empty;
      // An existing target is removed first, which may kill processes named after it. Copy errors
      // propagate to the caller.
      UpdaterHelper.ForceDeleteFile(targetPath);
      File.Copy(sourcePath, targetPath, true);
      FileAttributes attributes = File.GetAttributes(targetPath);
      if ((attributes & FileAttributes.Normal) != FileAttributes.Normal)
        File.SetAttributes(targetPath, FileAttributes.Normal);
      return targetPath;
    }

    public static string ExtractResourceToFile(string resourceName, string targetDirectory, string targetFileName)
    {
      string targetPath = Path.Combine(targetDirectory, targetFileName);
      UpdaterHelper.ForceDeleteFile(targetPath);
      // An empty string means an existing target could not be removed.
      if (File.Exists(targetPath))
        return string.Empty;
      using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
      {
        using (FileStream fileStream = new FileStream(targetPath, FileMode.Create, FileAccess.Write))
        {
          using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
          {
            byte[] buffer = new byte[1024];
            int count;
            do
            {
              count = resourceStream.Read(buffer, 0, 1024);
              binaryWriter.Write(buffer, 0, count);
            }
            while (count >= 1024);
          }
        }
      }
      FileAttributes attributes = File.GetAttributes(targetPath);
      // The extracted file is reset to Normal attributes, as in CopyFileToDirectoryAs.
      if ((attributes & FileAttributes.Normal) != FileAttributes.Normal)
        File.SetAttributes(targetPath, FileAttributes.Normal);
      return targetPath;
    }
  }
}
