/*
 * Packs a prepared mail directory into one file and restores it again. AddDirectoryToPackage sorts
 * the files of the directory's subfolders into four kinds: attachment 0, HTML image 1, HTML body 2
 * and msg 3. It sizes a FilePackage, adds each file gzip-compressed when that is smaller, and
 * writes the package with BinaryFormatter. ExtractPackageToDirectory reads it back through
 * FilePackageBinder, and SaveFilesToDir rebuilds a folder layout from each file's kind. ParseEmail
 * splits an address string into display name and address.
 */
using LumiSoft.Net.Mail;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MailClient {
    [Guid("583BBE0E-9892-4f64-996F-C180CBD9B7E9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMailTools))]
    [ComVisible(true)]
    public class MailTools : IMailTools {
        public MailTools() {
        }
        /// <summary>
        /// Only subfolders of directoryToZip are read; files lying directly in it are not packed.
        /// Files in the subfolders of htmlimages become kind 1. html and msg each contribute only
        /// their last enumerated file, as kinds 2 and 3. Files in any other subfolder become kind
        /// 0, and because htmlimages also reaches that branch, files directly inside it are packed
        /// as kind 0 too.
        /// </summary>
        public void AddDirectoryToPackage(string directoryToZip, string outputFile) {
            FilePackage file = new FilePackage();
            List<string> fileList = new List<string>();
            List<string> htmlImgList = new List<string>();
            string htmlFile = "";
            string htmlTextFile = "";
            DirectoryInfo dirInfo = new DirectoryInfo(directoryToZip);
            foreach (DirectoryInfo dir in dirInfo.GetDirectories()) {
                if (dir.Name.ToLower() == "htmlimages") {
                    foreach (DirectoryInfo imgDir in dir.GetDirectories()) {
                        foreach (var imgFile in imgDir.GetFiles()) {
                            htmlImgList.Add(imgFile.FullName);
                        }
                    }
                }
                if (dir.Name.ToLower() == "html") {
                    foreach (var htmlF in dir.GetFiles()) {
                        htmlFile = htmlF.FullName;
                    }
                } else if (dir.Name.ToLower() == "msg") {
                    foreach (var htmlTextF in dir.GetFiles()) {
                        htmlTextFile = htmlTextF.FullName;
                    }
                } else {
                    foreach (var attachment in dir.GetFiles()) {
                        fileList.Add(attachment.FullName);
                    }
                }
            }
            // The count must be exact before CreatePackage, because the package holds a fixed
            // array and AddFile writes at an advancing index. The order below (attachments,
            // images, html, msg) sets the numbering that SaveFilesToDir uses.
            int fileCount = fileList.Count + htmlImgList.Count;
            if (!string.IsNullOrEmpty(htmlFile)) {
                fileCount++;
            }
            if (!string.IsNullOrEmpty(htmlTextFile)) {
                fileCount++;
            }
            file.CreatePackage(fileCount);
            foreach (string str in fileList)
                file.AddFile(str, 0);
            foreach (string str in htmlImgList)
                file.AddFile(str, 1);            
            if (!string.IsNullOrEmpty(htmlFile)) {
                file.AddFile(htmlFile, 2);
            }
            if (!string.IsNullOrEmpty(htmlTextFile)) {
                file.AddFile(htmlTextFile, 3);
            }
            // File.Create overwrites an existing output file.
            Stream fs = File.Create(outputFile);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, file);
            fs.Close();
        }

        /// <summary>
        /// Creates outputDirectory when it is missing, deserialises with type resolution limited by
        /// FilePackageBinder, and writes the files below outputDirectory.
        /// </summary>
        public void ExtractPackageToDirectory(string sourceFile, string outputDirectory) {
            if (!Directory.Exists(outputDirectory)) {
                Directory.CreateDirectory(outputDirectory);
            }
            FilePackage packageFile;
            using (Stream zipFileStream = File.OpenRead(sourceFile)) {
                BinaryFormatter bfZip = new BinaryFormatter();
                bfZip.Binder = new FilePackageBinder();
                packageFile = (FilePackage)bfZip.Deserialize(zipFileStream);
                zipFileStream.Close();
            }
            packageFile.SaveFilesToDir(outputDirectory);
        }

        /// <summary>
        /// Trims txt and parses it as a single mailbox, returning its address and display name
        /// separately.
        /// </summary>
        public void ParseEmail(string txt, out string name, out string email) {
            Mail_t_Mailbox mailBox = Mail_t_Mailbox.Parse(txt.Trim());
            email = mailBox.Address;
            name = mailBox.DisplayName;
        }
    }
    /// <summary>
    /// Only the names of FilePackage, FileContent and FileContent[] resolve to types; any other
    /// name raises a SerializationException naming it, and assemblyName is ignored.
    /// </summary>
    sealed class FilePackageBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            if (typeName == typeof(FilePackage).FullName)
                return typeof(FilePackage);
            if (typeName == typeof(FileContent).FullName)
                return typeof(FileContent);
            if (typeName == typeof(FileContent[]).FullName)
                return typeof(FileContent[]);
            throw new SerializationException("Unexpected type in package: " + typeName);
        }
    }
    /// <summary>
    /// Holds a fixed number of FileContent slots. CreatePackage must run first to set the count,
    /// then each AddFile fills the next slot, so more AddFile calls than the count raise an
    /// IndexOutOfRangeException. The index field is serialised along with the files.
    /// </summary>
    [Serializable]
    class FilePackage {
        private FileContent[] files;
        private int index;
        public FileContent[] Files {
            get { return files; }
            set { files = value; }
        }
        public FilePackage() {
        }
        public void CreatePackage(int FileCount) {
            files = new FileContent[FileCount];
            for (int i = 0; i < FileCount; i++) {
                files[i] = new FileContent();
            }
            index = 0;
        }
        /// <summary>
        /// Keeps only the file name without its folder, together with the given kind, and reads the
        /// whole file into memory. The gzip form is kept only when strictly shorter, so an empty or
        /// incompressible file is stored raw with Compress false.
        /// </summary>
        public void AddFile(string path, int HtmlContentType) {
            string fileName = System.IO.Path.GetFileName(path);
            files[index].FileName = fileName;
            files[index].HtmlContentType = HtmlContentType;
            using (FileStream fsr = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                byte[] byteTmp = new byte[fsr.Length];
                fsr.Read(byteTmp, 0, (int)fsr.Length);
                using (MemoryStream memory = new MemoryStream()) {
                    using (GZipStream gz = new GZipStream(memory, CompressionMode.Compress)) {
                        // write to compressed bytes
                        fsr.Position = 0;
                        gz.Write(byteTmp, 0, byteTmp.Length);
                        gz.Flush();
                        gz.Close();
                    }
                    byte[] zipByteTmp = memory.ToArray();
                    if (zipByteTmp.Length < byteTmp.Length) {
                        files[index].Content = zipByteTmp;
                        files[index].Compress = true;
                    } else {
                        files[index].Content = byteTmp;
                        files[index].Compress = false;
                    }
                    memory.Close();
                }
                fsr.Close();
            }
            index++;
        }
        /// <summary>
        /// Writes each file to a path built from its kind and its 1-based position: kind 0 to
        /// directory/n/name, kind 1 to directory/htmlImages/n/name, kind 2 to directory/html/name
        /// and kind 3 to directory/msg/name. Example: the attachment a.pdf followed by the image
        /// x.png gives directory/1/a.pdf and directory/htmlImages/2/x.png. Existing files are
        /// overwritten.
        /// </summary>
        public void SaveFilesToDir(string directory) {
            bool createRootHtmlImgDir = false;
            int fileId = 1;
            System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(directory);
            foreach (FileContent file in files) {
                string fileName = System.IO.Path.Combine(directory, fileId.ToString());
                if (file.HtmlContentType == 1) {
                    fileName = System.IO.Path.Combine(directory, "htmlImages");
                    if (!createRootHtmlImgDir) {
                        System.IO.Directory.CreateDirectory(fileName);
                        createRootHtmlImgDir = true;
                    }
                    fileName = System.IO.Path.Combine(fileName, fileId.ToString());
                } else if (file.HtmlContentType == 2) {
                    fileName = System.IO.Path.Combine(directory, "html");
                    System.IO.Directory.CreateDirectory(fileName);
                } else if (file.HtmlContentType == 3) {
                    fileName = System.IO.Path.Combine(directory, "msg");
                    System.IO.Directory.CreateDirectory(fileName);
                }
                if (file.HtmlContentType == 0 || file.HtmlContentType == 1) {
                    System.IO.Directory.CreateDirectory(fileName);
                }
                using (System.IO.Stream stream = System.IO.File.Create(System.IO.Path.Combine(fileName, System.IO.Path.GetFileName(file.FileName)))) {
                    // Compressed content is inflated one byte at a time into memory and then
                    // written out in one call.
                    if (file.Compress) {
                        using (System.IO.MemoryStream memory = new System.IO.MemoryStream()) {
                            memory.Write(file.Content, 0, file.Content.Length);
                            memory.Position = 0;
                            using (GZipStream gzZip = new GZipStream(memory, CompressionMode.Decompress)) {
                                System.IO.MemoryStream decompressedToMemory = new System.IO.MemoryStream();
                                while (true) {
                                    int intb = gzZip.ReadByte();
                                    if (intb < 0)
                                        break;
                                    decompressedToMemory.WriteByte((byte)intb);
                                }
                                byte[] content = decompressedToMemory.ToArray();
                                stream.Write(content, 0, content.Length);
                                gzZip.Close();
                            }
                            memory.Close();
                        }
                    } else {
                        stream.Write(file.Content, 0, file.Content.Length);
                    }
                    stream.Close();
                }
                fileId++;
            }
        }
    }
    /// <summary>
    /// One packed file: its name, its bytes (gzip data when Compress is true, raw otherwise) and
    /// its kind from 0 to 3, which SaveFilesToDir reads.
    /// </summary>
    [Serializable]
    class FileContent {
        private byte[] content;
        private string fileName;
        private bool compress;
        private int htmlContentType;

        public byte[] Content {
            get { return content; }
            set { content = value; }
        }
        public string FileName {
            get { return fileName; }
            set { fileName = value; }
        }
        public FileContent() {
        }

        public bool Compress {
            get {
                return compress;
            }

            set {
                compress = value;
            }
        }

        public int HtmlContentType {
            get {
                return htmlContentType;
            }

            set {
                htmlContentType = value;
            }
        }
    }
}
