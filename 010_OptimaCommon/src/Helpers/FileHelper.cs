/*
 * Static helpers for file names, paths and whole files: they build unique, random or temporary
 * names, check and clean names and paths, and read, delete, move, copy and rename files. Where a
 * method takes aspMode, existence checks, file creation and copying also use VirtualChannelHelper,
 * not only the local disk. The UniqueFileName overloads and UniqueFileNameWithNumberSuffix all
 * lead to the eight-parameter UniqueFileName, which builds candidates until FileExists finds none.
 * Deleting, moving, renaming and copying log through log4net, and several of these methods turn
 * failures into return values instead of exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
namespace Optima.Common.Helpers
{
    /// <summary>
    /// Every member is static except GetMajorVersion, which needs an instance.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// A missing file is skipped silently; passing false clears the read-only flag instead of
        /// setting it.
        /// </summary>
        public static void SetFileReadAccess(string filePath, bool setReadOnly = true)
        {
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                fileInfo.IsReadOnly = setReadOnly;
            }
        }
        /// <summary>
        /// Draws random names in the temp folder until one does not exist; the file itself is not
        /// created here.
        /// </summary>
        public static string GetSafeTempFileName(string _extensionWithoutDot = null)
        {
            string fileName = GetSafeTempFileNameInternal(_extensionWithoutDot);
            int i = 0;
            while (File.Exists(fileName))
            {
                fileName = GetSafeTempFileNameInternal(_extensionWithoutDot);
                // i is compared before it increments, so the InvalidOperationException comes on
                // the 258th regenerated name.
                if (i++ > 256)
                    throw new InvalidOperationException(ViewResources.CustomExceptionsMessages.CannotComputeSafeTempFileName);
            }
            return fileName;
        }
        /// <summary>
        /// Path.GetRandomFileName supplies a random name with its own random extension, which is
        /// kept when the argument is null. A non-empty argument such as "pdf" replaces it, giving
        /// something like &lt;temp&gt;\&lt;random&gt;.pdf; an empty string takes the second branch,
        /// so the name ends in a bare dot.
        /// </summary>
        private static string GetSafeTempFileNameInternal(string _extensionWithoutDot = null)
        {
            string path = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), Path.GetRandomFileName());
            if (!string.IsNullOrEmpty(_extensionWithoutDot))
                path = Path.ChangeExtension(path, "." + _extensionWithoutDot);
            else if (_extensionWithoutDot == "")
                path = Path.ChangeExtension(path, ".");
            return path;
        }
        /// <summary>
        /// Returns false for a null or empty name, for a name the invalid-file-name pattern
        /// matches, and for a directory part the invalid-path pattern matches. When testPathRoot is
        /// set, it also returns false for a rooted path whose root is not a logical drive of this
        /// machine.
        /// </summary>
        public static bool IsValidFilename(string fileName, bool testPathRoot = true, bool addBracketsToRegexIsMatch = false)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;
            string regexSearch = Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            // Wrapping the escaped characters in brackets turns them into a character class, so
            // any single one of them makes the name invalid.
            if (addBracketsToRegexIsMatch && !string.IsNullOrEmpty(regexSearch))
                regexSearch = string.Format(@"[{0}]", regexSearch);
            if (Regex.IsMatch(fileName, regexSearch))
                return false;
            string directoryName = System.IO.Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directoryName))
            {
                regexSearch = Regex.Escape(new string(System.IO.Path.GetInvalidPathChars()));
                if (Regex.IsMatch(directoryName, regexSearch))
                    return false;
            }
            if (testPathRoot == true)
            {
                // GetLogicalDrives lists roots such as "C:\", compared here ignoring case. A
                // relative name has an empty root and passes; "Q:\a.txt" fails on a machine
                // without Q:, and a UNC root like "\\server\share" fails because it is never in
                // that list.
                string drive = System.IO.Path.GetPathRoot(fileName);
                if (!drive.IsNullOrEmpty() && !Directory.GetLogicalDrives().Contains(drive, StringComparer.InvariantCultureIgnoreCase))
                    return false;
            }
            return true;
        }
        public static string MakeValidFileName(string name)
        {
            return MakeValidFileName(name, false);
        }
        public static string MakeValidFileName(string name, bool replaceAlsoSpaces)
        {
            return MakeValidFileName(name, replaceAlsoSpaces, false);
        }
        /// <summary>
        /// Replaces every invalid file-name character with '_', plus spaces when replaceAlsoSpaces
        /// is set: "a:b?.txt" becomes "a_b_.txt". Directory separators are invalid in a file name
        /// too, so pass a name, not a path. Null or empty input yields an empty string when accents
        /// are not removed.
        /// </summary>
        public static string MakeValidFileName(string name, bool replaceAlsoSpaces, bool removeAccents)
        {
            string invalidChars = new string(System.IO.Path.GetInvalidFileNameChars());
            if (replaceAlsoSpaces)
                invalidChars += " ";
            string invalidRegStr = Regex.Escape(invalidChars);
            string regStr = string.Format(@"[{0}]", invalidRegStr);
            string searchIn = removeAccents ? name.RemoveAccent() : name;
            return !string.IsNullOrEmpty(name) ? Regex.Replace(searchIn, regStr, "_") : string.Empty;
        }
        public static string MakeValidPath(string path)
        {
            return MakeValidPath(path, '_');
        }
        /// <summary>
        /// Only the part after the last DirectorySeparatorChar is cleaned, so "C:\dir\a?b.txt"
        /// becomes "C:\dir\a_b.txt" and the folders stay untouched. With no separator, LastIndexOf
        /// gives -1, fileNameStart is 0 and the whole string is treated as a file name.
        /// </summary>
        public static string MakeValidPath(string path, char replaceChar)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            int fileNameStart = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
            StringBuilder sb = new StringBuilder();
            sb.Append(path.Substring(0, fileNameStart));
            for (int i = fileNameStart; i < path.Length; i++)
            {
                char ch0 = path[i];
                if (Path.GetInvalidFileNameChars().Any(c => c.Equals(ch0)))
                    ch0 = replaceChar;
                sb.Append(ch0);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Does nothing if the file is missing. Attributes are reset to Normal first because
        /// File.Delete refuses a read-only file. catchException covers only the delete itself, and
        /// the log entry is written only after a successful delete.
        /// </summary>
        public static void DeleteFile(string filePath, bool catchException = false)
        {
            if (!File.Exists(filePath))
                return;
            var log = log4net.LogManager.GetLogger(typeof(FileHelper));
            File.SetAttributes(filePath, FileAttributes.Normal);
            if (catchException)
            {
                try
                {
                    File.Delete(filePath);
                    log.Info("DeleteFile: " + filePath);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                File.Delete(filePath);
                log.Info("DeleteFile: " + filePath);
            }
        }
        /// <summary>
        /// Looks only at files directly in path, not in subfolders, that match fileNameMask, and
        /// deletes those whose age in whole days exceeds numberOfDays.
        /// </summary>
        public static void DeleteFilesOlderThan(string path, string fileNameMask, int numberOfDays)
        {
            if (!Directory.Exists(path))
                return;
            var files = Directory.GetFiles(path, fileNameMask);
            foreach (string file in files)
            {
                // Age runs from the last write time to today's midnight, cut to whole days. With
                // numberOfDays 7, a file written at 10:00 eight days before today is 7 days 14
                // hours old, so Days is 7 and it is kept; one written at 10:00 nine days before is
                // removed. Files written today get a negative age.
                long fileAge = DateTime.Today.Subtract(File.GetLastWriteTime(file)).Days;
                if (fileAge > numberOfDays)
                    DeleteFile(file);
            }
        }
        public static string UniqueFileName(string fileName, string fileExt)
        {
            // Resolves against the process's current directory, which can change at run time.
            return UniqueFileName(Directory.GetCurrentDirectory(), fileName, fileExt);
        }
        public static string UniqueFileName(string directory, string fileName, string fileExt)
        {
            // Seven arguments select the eight-parameter overload with aspMode left false: no file
            // is created and the name gets a date suffix without minutes.
            return UniqueFileName(directory, fileName, fileExt, false, false, true, false);
        }
        /// <summary>
        /// Both branches ask for a date suffix. noSuffix only forces the minutes section off;
        /// otherwise suffixWithMinutsSection is passed through.
        /// </summary>
        public static string UniqueFileName(string directory, string fileName, string fileExt, bool createFile, bool suffixWithMinutsSection = false, bool noSuffix = false)
        {
            if (noSuffix)
                return UniqueFileName(directory, fileName, fileExt, createFile, false, true, false);
            return UniqueFileName(directory, fileName, fileExt, createFile, false, true, suffixWithMinutsSection);
        }
        /// <summary>
        /// Number-suffix mode: the plain name is tried first, then _1, _2 and so on.
        /// </summary>
        public static string UniqueFileNameWithNumberSuffix(string dirPathName, string fileName, string fileExt, bool aspMode = false)
        {
            return UniqueFileName(dirPathName, fileName, fileExt, false, true, false, false, aspMode);
        }
        /// <summary>
        /// Keeps the name and extension of filePath but looks for a free name in the temp folder.
        /// GetExtension includes the dot, which the target overload accepts.
        /// </summary>
        public static string UniqueTmpFileNameWithNumberSuffix(string filePath)
        {
            return UniqueFileNameWithNumberSuffix(PathHelper.GetTempPathWithCreateIfDoesNotExist(),
                                                    System.IO.Path.GetFileNameWithoutExtension(filePath),
                                                    System.IO.Path.GetExtension(filePath));
        }
        /// <summary>
        /// Builds names of the form fileName_RANDOM.ext in directory, drawing a new random part
        /// until FileExists finds none (locally, or also remotely in aspMode). createFile then
        /// makes an empty file under that name. The whole name, fileName and fileExt included, goes
        /// through MakeValidFileName.
        /// </summary>
        public static string RandomFileName(string directory, string fileName, string fileExt, bool createFile, bool aspMode = false)
        {
            string result;

            if (!fileExt.StartsWith("."))
                fileExt = "." + fileExt;

            result = "";
            do
            {
                result = System.IO.Path.Combine(directory, MakeValidFileName(String.Concat(fileName, "_", RandomStr(), fileExt)));
            }
            while (FileExists(result, aspMode));

            if (createFile)
                if (aspMode)
                    VirtualChannelHelper.CreateFile(result);
                else
                    using (FileStream file = File.Create(result))
                        file.Close();

            return result;
        }
        /// <summary>
        /// Turns a new GUID's 128 bits into 26 characters, five bits per character, using a
        /// 32-symbol alphabet so that every value from 0 to 31 has a character.
        /// </summary>
        private static string RandomStr()
        {
            string availableCharacters = "ABCDEFGHJKLMNPQRSTUWXZ0123456789";
            var guid = Guid.NewGuid();
            var guidbytes = guid.ToByteArray();
            var result = new StringBuilder();
            var sourceBits = new BitArray(guidbytes);
            for (int i = 0; i < sourceBits.Length; i = i + 5)
            {
                // Chunks start at 0, 5, ... 120. The next start, 125, would run past bit 127, so
                // it is pulled back to 123 and the last two chunks share two bits. After that i
                // becomes 128 and the loop ends.
                if (i + 5 >= sourceBits.Length)
                    i = sourceBits.Length - 5;

                int n = (sourceBits[i] ? 1 : 0) +
                                (sourceBits[i + 1] ? 2 : 0) +
                                (sourceBits[i + 2] ? 4 : 0) +
                                (sourceBits[i + 3] ? 8 : 0) +
                                (sourceBits[i + 4] ? 16 : 0);

                result.Append(availableCharacters[n]);
            }
            return result.ToString();
        }
        /// <summary>
        /// Core of the unique-name overloads. With no suffix flag it just joins directory and the
        /// cleaned name, without checking for an existing file and without creating one, even when
        /// createFile is set. numberSuffix takes precedence over the date options. The loop
        /// rebuilds the candidate until FileExists reports it free, then can create an empty file
        /// locally or through VirtualChannelHelper.CreateFile.
        /// </summary>
        [Localizable(false)]
        public static string UniqueFileName(string directory, string fileName, string fileExt, bool createFile, bool numberSuffix, bool dateSuffix, bool suffixWithMinutsSection, bool aspMode = false)
        {
            string result;
            bool utworzony;

            // Accepts extensions with or without the dot: "txt" and ".txt" both become ".txt". A
            // null extension throws here.
            if (!fileExt.StartsWith("."))
                fileExt = "." + fileExt;

            result = "";
            bool simple = !numberSuffix && !dateSuffix && !suffixWithMinutsSection;

            if (simple)
            {
                result = System.IO.Path.Combine(directory, MakeValidFileName(fileName + fileExt));
                return result;
            }
            int i = 0;
            // The date text comes from the clock at call time, in the current culture.
            // "yyyy_MM_dd" gives the day; the minutes format adds hour and minute.
            string suffix = suffixWithMinutsSection ? DateTime.Now.ToString(@"yyyy_MM_dd_HH_mm") : DateTime.Now.ToString(@"yyyy_MM_dd");

            if (numberSuffix)
            {
                // In number mode the first candidate has no suffix at all, and counting starts at
                // 1.
                i = 1;
                suffix = string.Empty;
            }
            string dodatkowySufigs = string.Empty;

            do
            {
                if (numberSuffix)
                    result = System.IO.Path.Combine(directory, MakeValidFileName(fileName + suffix + fileExt));
                else
                    result = System.IO.Path.Combine(directory, MakeValidFileName(fileName + "_" + suffix + fileExt));

                utworzony = FileExists(result, aspMode);
                if (utworzony)
                {
                    if (numberSuffix)
                    {
                        // Example: if "report.txt" and "report_1.txt" exist, the candidates are
                        // report.txt, report_1.txt, then report_2.txt, which is returned.
                        suffix = string.Format("{0}{1}", "_", i++);
                        dodatkowySufigs = string.Empty;
                        continue;
                    }
                    // Date mode after a clash: the first rebuild gives the bare date again,
                    // because dodatkowySufigs is still empty, and stores the short time for later.
                    // The next tries are name_date_time, then name_date_time_1, name_date_time_2,
                    // with i counting the clashes. Characters invalid in a file name, such as ':'
                    // in a time like 14:05, become '_' through MakeValidFileName.
                    suffix = string.Format(@"{0}{1}{2}", suffixWithMinutsSection ? DateTime.Now.ToString(@"yyyy_MM_dd_HH_mm") : DateTime.Now.ToString(@"yyyy_MM_dd"), string.IsNullOrEmpty(dodatkowySufigs) ? string.Empty : "_", dodatkowySufigs);
                    dodatkowySufigs = string.Format(@"{0}{1}", DateTime.Now.ToShortTimeString(), i++ != 0 ? "_" + (i - 1) : string.Empty);
                }
            }
            while (utworzony);
            if (createFile)
                if (aspMode)
                    VirtualChannelHelper.CreateFile(result);
                else
                    using (FileStream file = File.Create(result))
                        file.Close();

            return result;
        }
        public static string UniqueTmpFileName(string fileExt)
        {
            return UniqueTmpFileName(fileExt, true);
        }
        [Localizable(false)]
        public static string UniqueTmpFileName(string fileExt, bool createFile)
        {
            string result, fileNameOld, fileExtOld;

            if (!fileExt.StartsWith("."))
                fileExt = "." + fileExt;

            do
            {
                fileNameOld = Path.GetTempFileName(); // tworzy plik na dysku o zadanej nazwie (losowej unikatowej ale zawsze z rozszerzeniem *.tmp)
                result = fileNameOld;

                fileExtOld = Path.GetExtension(fileNameOld);

                if (fileExtOld != fileExt)
                    result = Path.ChangeExtension(fileNameOld, fileExt);

            } while (File.Exists(result));

            // Renames the .tmp file to the requested extension, so the returned name has a real
            // empty file behind it; when ".tmp" is requested nothing moves.
            if (fileExtOld != fileExt)
                File.Move(fileNameOld, result);  // move iles a la file copy but delete the origin file

            // With createFile false the empty file is removed and only its name is returned.
            if (createFile == false && File.Exists(result))
                DeleteFile(result);

            return result;
        }
        /// <summary>
        /// Probes write access. An existing file is opened for writing and closed at once, with its
        /// content unchanged, and any failure reaches the caller. A missing file is created with
        /// one byte and deleted in finally, which also runs after the return inside using.
        /// </summary>
        public static void TryFileWrite(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (File.OpenWrite(filePath))
                {
                }
            }
            else
            {
                try
                {
                    using (var file = File.Create(filePath))
                    {
                        file.WriteByte(0xff);
                        return;
                    }
                }
                finally
                {
                    if (File.Exists(filePath))
                        DeleteFile(filePath);
                }
            }
        }
        /// <summary>
        /// In aspMode only FileExists is used. Otherwise, a name not found as given and with no
        /// directory part is looked for in each folder of the PATH variable: "notepad.exe" is found
        /// when a PATH folder holds it, while "bin\tool.exe" is only checked as given.
        /// </summary>
        public static bool FileExistsWithPath(string fileName, bool aspMode = false)
        {

            if (aspMode)
                return FileExists(fileName, true);

            bool isFile = File.Exists(fileName);
            if (!isFile && !string.IsNullOrEmpty(fileName.Trim()))
            {
                string str = Environment.GetEnvironmentVariable("PATH");
                if (!string.IsNullOrEmpty(str))
                {
                    try
                    {
                        isFile = (Path.GetDirectoryName(fileName) == string.Empty) && str.Split(';').Any(p => File.Exists(Path.Combine(p, fileName)));
                    }
                    catch (ArgumentException)
                    {
                    } // this can rise exception for not valid file names i.e. "*.exe" etc. 
                }
            }
            return isFile;
        }

        /// <summary>
        /// Accepts an optional root (a drive letter with an optional backslash, or one or two
        /// leading backslashes), then backslash-terminated segments and a last segment. No segment
        /// may contain / \ : * ? " &lt; &gt; | or line breaks; the Replace call puts the double
        /// quote into that excluded set. "C:\dir\file.txt" and "dir\sub" match, "C:/dir" does not,
        /// and an empty string does.
        /// </summary>
        private static readonly Regex m_ValidFilePath = new Regex(@"^(([a-zA-Z]\:\\?)|(\\){1,2})?([^\/\\:*?&quote<>|\r\n]+\\)*[^\/\\:*?&quote<>|\r\n]*\\?$".Replace("&quote", "\""), RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Only the syntax is checked; the path need not exist. Surrounding whitespace is trimmed
        /// first, and a null path throws.
        /// </summary>
        public static bool IsValidPathSyntax(string path)
        {
            return m_ValidFilePath.IsMatch(path.Trim());
        }
        /// <summary>
        /// A FileStream given only FileMode.Open asks for read-write access and shares only for
        /// reading, so the file must be writable and not open for writing elsewhere.
        /// </summary>
        public static byte[] ReadFileAsByteArray(string filePath)
        {
            byte[] content = null;

            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                content = new byte[fs.Length];
                fs.Read(content, 0, content.Length);
            }
            return content;
        }
        /// <summary>
        /// Reads the whole file into memory before StringHelper converts it.
        /// </summary>
        public static string ReadFileAsHexString(string filePath)
        {
            byte[] fileContent = ReadFileAsByteArray(filePath);
            return StringHelper.ByteArrayToHexString(fileContent);
        }
        /// <summary>
        /// Returns 0 when the file is missing or reading its version information throws. It also
        /// returns 0 when the file has no version resource, because FileMajorPart is then 0.
        /// </summary>
        public int GetMajorVersion(string path)
        {
            int majorVersion = 0;
            if (File.Exists(path))
            {
                try
                {
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path);
                    majorVersion = fvi.FileMajorPart;
                }
                catch { }
            }
            return majorVersion;
        }
        /// <summary>
        /// The local disk is checked first; VirtualChannelHelper is asked only in aspMode and only
        /// when nothing was found locally.
        /// </summary>
        public static bool FileExists(string selectedPath, bool aspMode)
        {
            bool fileExist = File.Exists(selectedPath);
            if (!fileExist & aspMode)
                fileExist = VirtualChannelHelper.FileExist(selectedPath);
            return fileExist;
        }
        /// <summary>
        /// Remote delete errors are swallowed; local deletes go through DeleteFile with
        /// catchException set.
        /// </summary>
        public static void DeleteLocalOrRemote(string filePath, bool onRemoteStorage)
        {
            if (onRemoteStorage)
            {
                try
                {
                    VirtualChannelHelper.DeleteFile(filePath);
                }
                catch { }
            }
            else
                FileHelper.DeleteFile(filePath, true);
        }
        /// <summary>
        /// Example: ("a.txt", "pdf") gives "a.pdf"; the dot is added when missing.
        /// </summary>
        public static string ChangeExtension(string fileName, string extension)
        {
            if (!extension.StartsWith("."))
                extension = "." + extension;
            return System.IO.Path.ChangeExtension(fileName, extension);
        }
        /// <summary>
        /// True only when the file sits directly in the temp folder, not in a subfolder, found by
        /// comparing its directory part with the temp path using EqualsIC. Empty inputs return
        /// false.
        /// </summary>
        public static bool IsInTemp(string filePath)
        {
            if (filePath.IsNullOrEmpty())
                return false;
            string directory = System.IO.Path.GetDirectoryName(filePath);
            string tempPath = PathHelper.GetTempPathWithCreateIfDoesNotExist();
            if (directory.IsNullOrEmpty() || tempPath.IsNullOrEmpty())
                return false;
            return directory.EqualsIC(tempPath);
        }
        /// <summary>
        /// In aspMode the root of drive C: is returned; otherwise the user's documents folder.
        /// </summary>
        public static string DefaultDocumentsFolder(bool aspMode)
        {
            return aspMode ? @"c:\" : Environment.GetFolderPath(Environment.SpecialFolder.Personal);  //"SHGetFolderPath()" is equivalent to "GetFolderPath()".
        }
        /// <summary>
        /// Only the file name of chosenFilePath is used. The method returns true, with
        /// virtualFilePath set to VirtualStore\&lt;name&gt; and a formatted message, when
        /// CheckVirtualization finds that file. Both out values stay empty on every false return.
        /// </summary>
        public static bool LookInVirtualStore(string chosenFilePath, out string virtualFilePath, out string message)
        {
            virtualFilePath = string.Empty;
            message = string.Empty;
            if (chosenFilePath.IsNullOrEmpty())
                return false;
            string fileName = System.IO.Path.GetFileName(chosenFilePath);
            if (fileName.IsNullOrEmpty())
                return false;
            if (!CheckVirtualization(fileName))
                return false;
            virtualFilePath = System.IO.Path.Combine(VirtualStore, fileName);
            message = string.Format(Optima.Common.Properties.Resources.Ponieważ_jest_włączona_Kontrola_Konta_Użytkownika_system_Windows_przeniósł_plik_0_do_katalogu_1, fileName, VirtualStore);
            return true;
        }
        /// <summary>
        /// Looks for the file directly under the VirtualStore folder, and only when
        /// VirtualizationOnUac reports virtualization as enabled.
        /// </summary>
        public static bool CheckVirtualization(string fileName)
        {
            //Czy mamy userAccountControl?
            bool found = false;
            bool enabled; //mamy włączony UAC ?
            Optima.Common.Helpers.VirtualizationOnUac.TryGetVirtualizationEnabled(out enabled);
            if (enabled)
            {
                string vf = System.IO.Path.Combine(VirtualStore, fileName);
                found = File.Exists(vf);
            }
            return found;
        }
        /// <summary>
        /// Recomputed on every read, from the local application data folder.
        /// </summary>
        private static string VirtualStore
        {
            get
            {
                string appdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return System.IO.Path.Combine(appdata, @"VirtualStore");
            }
        }
        /// <summary>
        /// fileNewName is a bare name placed in the same folder as filePath. The new full path is
        /// returned on success. filePath comes back unchanged when the name is the same, when
        /// filePath has no directory, when the target exists and overrideExisting is false, or when
        /// the move fails and catchException is set; otherwise the failure is logged and rethrown.
        /// </summary>
        public static string Rename(string filePath, string fileNewName, bool overrideExisting = true, bool catchException = true)
        {
            var dir = Path.GetDirectoryName(filePath);
            var oldName = Path.GetFileName(filePath);
            if (oldName.EqualsIC(fileNewName))
                return filePath;
            if (dir == null)
                return filePath;
            // From here dir holds the full target path, not the folder.
            dir = System.IO.Path.Combine(dir, fileNewName);
                            if (File.Exists(dir))
            {
                if (!overrideExisting)
                    return filePath;
                // The old target is deleted before the move and outside the try, so a failed
                // delete throws even with catchException set.
                DeleteFile(dir);
            }
            try
            {
                File.Move(filePath, dir);
            }
            catch (Exception ex)
            {
                var log = log4net.LogManager.GetLogger(typeof(FileHelper));
                log.Error("Podczas zmiany nazwy pliku: " + filePath + " na: " + fileNewName, ex);
                if (catchException)
                    return filePath;
                throw;
            }
            return dir;
        }
        /// <summary>
        /// Opening needs read-write access, so any failure, including a missing or read-only file,
        /// is reported as locked.
        /// </summary>
        public static bool IsFileLocked(string filePath)
        {
            try
            {
                using (var fs = new FileStream(filePath, FileMode.Open))
                {
                }
            }
            catch
            {
                return true;
            }

            return false;
        }
        public static void DeleteFolder(string folderPath)
        {
            // Paths starting with the prefix tested here, compared ignoring case, go to the method
            // below; everything else is removed as a local folder with exceptions enabled.
            bool isIBard24 = folderPath.Length >= "iBard24://".Length && folderPath.ToUpper().Sub(0, "iBard24://".Length) == "IBARD24://";
            if (isIBard24)
                DeleteIBard24Folder(folderPath, false);
            else
                DeleteLocalFolder(folderPath);
        }
        /// <summary>
        /// Deletes the folder with all its content. A missing folder is a no-op, and the log entry
        /// follows only a successful delete.
        /// </summary>
        public static void DeleteLocalFolder(string folderPath, bool catchException = false)
        {
            if (!Directory.Exists(folderPath))
                return;
            var log = log4net.LogManager.GetLogger(typeof(FileHelper));
            if (catchException)
            {
                try
                {
                    Directory.Delete(folderPath, true);
                    log.Info("DeleteLocalFolder: " + folderPath);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                Directory.Delete(folderPath, true);
                log.Info("DeleteLocalFolder: " + folderPath);
            }
        }
        public static void DeleteIBard24Folder(string folderPath, bool catchException = false)
        {
        }
        /// <summary>
        /// Searches extList for the extension, dot included, as a substring ignoring case, so
        /// "a.PNG" is found in ".jpg;.png". A null extList gives false.
        /// </summary>
        public static bool IsInExtList(string fileName, string extList)
        {
            string fileExtension = System.IO.Path.GetExtension(fileName);
            return fileExtension != null && (extList != null && extList.IndexOf(fileExtension, StringComparison.OrdinalIgnoreCase) > -1);
        }
        /// <summary>
        /// Returns 0 when nothing needed doing (an empty path or the same path) or the move
        /// succeeded, 1 when newPath already exists, and 2 when File.Move failed, after logging it.
        /// </summary>
        public static int MoveFile(string filePath, string newPath)
        {
            if (filePath.IsNullOrEmpty())
                return 0;
            if (newPath.IsNullOrEmpty())
                return 0;
            if (filePath.PathEquals(newPath))
                return 0;
            if (File.Exists(newPath))
                return 1;

            try
            {
                File.Move(filePath, newPath);
            }
            catch (Exception e)
            {
                var log = log4net.LogManager.GetLogger(typeof(FileHelper));
                log.Error("Podczas przenoszenia pliku: " + filePath + " do: " + newPath, e);
                return 2;
            }
            return 0;
        }
        /// <summary>
        /// Returns the path actually written, which can differ from newPath when
        /// addSuffixIfNameAlreadyExists is set (x.txt becomes x_1.txt when x.txt exists). It
        /// returns "1" when the target exists and no suffix is wanted, newPath without copying when
        /// both paths are equal, and an empty string for empty arguments or a failed copy, which is
        /// logged.
        /// </summary>
        public static string CopyFile(string filePath, string newPath, bool aspMode, bool addSuffixIfNameAlreadyExists = false)
        {
            if (filePath.IsNullOrEmpty())
                return string.Empty;
            if (newPath.IsNullOrEmpty())
                return string.Empty;
            if (filePath.PathEquals(newPath))
                return newPath;
            if (FileHelper.FileExists(newPath, aspMode))
                if (addSuffixIfNameAlreadyExists)
                {
                    string path = Path.GetDirectoryName(newPath);
                    string extns = Path.GetExtension(newPath);
                    string filenwo = Path.GetFileNameWithoutExtension(newPath);
                    newPath = FileHelper.UniqueFileNameWithNumberSuffix(path, filenwo, extns, aspMode); //if it exists add suffix;
                }
                else
                    return "1";
            try
            {
                if (aspMode)
                    VirtualChannelHelper.CopyFile(filePath, newPath);
                else
                    File.Copy(filePath, newPath);
                return newPath;
            }
            catch (Exception e)
            {
                var log = log4net.LogManager.GetLogger(typeof(FileHelper));
                log.Error("Podczas kopiowania pliku: " + filePath + " do: " + newPath, e);
                return string.Empty;
            }
        }
        /// <summary>
        /// Blank input gives an empty string; otherwise only the part after the last directory
        /// separator is kept.
        /// </summary>
        public static string OnlyFileName(string fileName)
        {
            if (fileName.IsNullOrBlank())
                return string.Empty;
            return System.IO.Path.GetFileName(fileName);
        }
    }
}
