/*
 * Opens a document for viewing or editing, either on this machine or, in remote-client mode, on
 * the remote side through RDPFile. Show picks the route from aspMode. ShowFromIbard first
 * downloads the file through the view's IBard24Support, can mark it read-only, and then calls Show
 * with the copy to the remote client switched on. OpenForEdit starts the file as a process and
 * passes its exit on through ProcessExited, whose handlers are kept in Events under a static key.
 * Failures reach the caller as OptimaMessageException, raised by ThrowException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Properties;
using Optima.Common.View.IBard24.Interfaces;
using RDPFileLib;
using log4net;

namespace Optima.Common.View.Logistyka
{
	/// <summary>
	/// Klasa służąca do umożliwia podgląd i edycję plików
	/// </summary>
	public class FileViewer
	{
		public FileViewer()
		{
			// Events must exist before any handler subscribes, because ProcessExited add and
			// remove work directly on this list.
			this.Events = new EventHandlerList();
		}

		public void Show(string fileName, bool aspMode = false, bool showReadOnly = false, bool moveToLocalOnAsp = false)
		{
			// A null or empty name returns quietly without raising any message.
			if (string.IsNullOrEmpty(fileName))
				return;

			// In remote mode, moveToLocalOnAsp decides whether the file is first copied into the
			// client's temp folder or used under the given path.
			if (aspMode)
			{
				this.ShowFileOnRemoteClient(fileName, moveToLocalOnAsp, showReadOnly);
				return;
			}

			this.ShowFileOnLocalClient(fileName, showReadOnly);
		}
	
		public void ShowFromIbard(IIbardSupportableView view, long ibardID, string fileToViewPath, bool setFileRO = true, bool aspMode = false)
		{
			if (view == null)
			{
				return;
			}
			var ibard24Support = view.IBard24Support;

			var fileIbardNotExistMessage = Optima.Common.Logic.Properties.Resources.Plik_który_chcesz_wyświetlić_znajduje_się_na_IBARD_Zaloguj_się_do_swojego_konta;

			// If initialization returns false, nothing is downloaded or shown.
			if (!ibard24Support.IBard24Initialize(fileIbardNotExistMessage, ""))
			{
				return;
			}

			// DownloadFile returns the local path of the downloaded copy, and that path replaces
			// the one passed in.
			fileToViewPath = ibard24Support.DownloadFile(ibardID, fileToViewPath);
			if (setFileRO)
			{
				FileHelper.SetFileReadAccess(fileToViewPath, true);
			}

			// showReadOnly is not requested here because setFileRO has already been applied to the
			// downloaded file.
			this.Show(fileToViewPath, aspMode: aspMode, moveToLocalOnAsp: true); // przenosimy na AspClienta plik pobrany z IBARD'a
		}

        private void ShowFileOnRemoteClient(string fileName, bool moveToLocal, bool showReadOnly)
        {
			var log = LogManager.GetLogger(typeof(FileViewer));
			log.Info($"ShowFileOnRemoteClient; fileName: {fileName} moveToLocal: {moveToLocal} showReadOnly: {showReadOnly}");
            if (fileName.IsNullOrEmpty())
            {
                return;
            }
            RDPFile rdpFile = new RDPFile();
            // dany jest plik dokumentu
            // zaleznie od parametru moveToLocal
            // przerzucany jest z serwera na maszyne remote
            string rdpFileName = fileName;
            if (moveToLocal)
            {
                // Only the file name is kept, so for example docs\a.pdf becomes a.pdf inside the
                // client temp path.
                rdpFileName = Path.Combine(rdpFile.GetTempPath(), Path.GetFileName(fileName));

				log.Info($"Move: {fileName} to {rdpFileName}");
                // An older copy is deleted first. If the delete throws or the file is still there
                // afterwards, DocumentNameUsed is raised and the older copy is not opened.
                if (rdpFile.FileExist(rdpFileName))
                {
					log.Info($"FileExist: {rdpFileName}");
					try
                    {
                        rdpFile.DeleteFile(rdpFileName);
						log.Info($"After Delete: {rdpFileName}");
						if (rdpFile.FileExist(rdpFileName))
						{
							this.ThrowException(OptimaMessageId.DocumentNameUsed);
							return;
                        }
                    }
                    catch (Exception)
                    {
						this.ThrowException(OptimaMessageId.DocumentNameUsed);
						return;
                    }
                }
				log.Info($"SaveFileToRemoteClient: {rdpFileName}");
				rdpFile.SaveFileToRemoteClient(rdpFileName, fileName);
            }
            // przerzucony plik sprawdzany jest, czy istnieje
            if (!rdpFile.FileExist(rdpFileName))
            {
                // This check runs whether or not the file was moved, so without moveToLocal the
                // name must already exist on the remote side.
                this.ThrowException(OptimaMessageId.FileNotExist);
                return;
            }
            // ustawiony wiec aktywny jest tylko-do-odczytu na pliku (jezeli to stosowne)
            if (showReadOnly)
            {
                rdpFile.SetFileReadOnly(rdpFileName, true);
            }
            // dokument na maszynie remote jest uruchomiany
			log.Info($"Execute: {rdpFileName} ");
            rdpFile.ExecuteFile(rdpFileName);
        }

        private void ShowFileOnLocalClient(string fileName, bool showReadOnly)
        {
            try
            {
				bool notDirectory = Directory.Exists(fileName) == false;
				// An invalid name is not treated as missing here, so it goes on to the launch
				// step, and any error it causes is handled by the catch blocks below.
				bool notExistFileName = FileHelper.IsValidFilename(fileName, true) == true && File.Exists(fileName) == false;

				if (notDirectory && notExistFileName)					
				{
					this.ThrowException(OptimaMessageId.FileNotExist);
					return;
				}				

				if (showReadOnly)
                {
                    File.SetAttributes(fileName, FileAttributes.ReadOnly);
                }
                string directoryPath = Path.GetDirectoryName(fileName);
                // A name with no directory part is resolved against the current working directory;
                // otherwise the name is passed on unchanged.
                directoryPath = directoryPath.IsNullOrEmpty() ? Path.Combine(new []{Path.Combine(Directory.GetCurrentDirectory(), fileName)}) : fileName;
                // UriStarter receives the main-thread invoker from OptimaContext.
                new UriStarter(OptimaContext.Instance.MainThreadInvoker).Start(directoryPath);		
			}
            catch (FileNotFoundException)
            {
                this.ThrowException(OptimaMessageId.FileNotExist);
            }
            catch (Win32Exception ex)
            {
                // When launching fails with a Win32Exception, its message is passed as the first
                // message parameter.
                this.ThrowException(OptimaMessageId.NoAppIniReg, new MessageParameter(MessageParameters.Param1, ex.Message));
            }
        }

		public void OpenForEdit(string fileName)
		{
			try
			{
				bool notDirectory = Directory.Exists(fileName) == false;
				bool notExistFileName = FileHelper.IsValidFilename(fileName, true) == true && File.Exists(fileName) == false;

				if (notDirectory && notExistFileName)
				{
					this.ThrowException(OptimaMessageId.FileNotExist);
					return;
				}

				Process process = new Process();
				process.StartInfo.FileName = fileName;
				// Exited fires only when EnableRaisingEvents is set before Start. Without a
				// SynchronizingObject it is raised on a thread-pool thread, so ProcessExited
				// handlers do not run on the UI thread.
				process.EnableRaisingEvents = true;
				process.Exited += this.process_Exited;
				process.Start();
			}
			catch (FileNotFoundException)
			{
				this.ThrowException(OptimaMessageId.FileNotExist);
			}
			catch (Win32Exception ex)
			{
				this.ThrowException(OptimaMessageId.NoAppIniReg, new MessageParameter("%1", ex.Message));
			}
		}

		/// <summary>
		/// The handlers are looked up by key; the as-cast gives null when nobody has subscribed, so
		/// the call is skipped.
		/// </summary>
		private void process_Exited(object sender, EventArgs e)
		{
			(this.Events[ProcessExitedEventKey] as EventHandler<EventArgs>)?.Invoke(this, e);		
		}

		/// <summary>
		/// This method always throws. The overload that takes a parameter is used only when one is
		/// supplied.
		/// </summary>
		private void ThrowException(OptimaMessageId messageId, MessageParameter messageParameters = null)
		{
			if (messageParameters == null)
			{
				throw new OptimaMessageException(messageId);
			}
			else
			{
				throw new OptimaMessageException(messageId, messageParameters);
			}
		}

		/// <summary>
		/// Lista wszystkich zdefiniowanych w klasie obiektów klas <see cref="T:System.ComponentModel.EventHandlerList.ListEntry" />, zawierających listę <see cref="T:System.Delegate" />, z których każdy reprezentuje obsługę zdarzenia. 
		/// Właściwość jest tylko do odczytu.
		/// </summary>
		/// <returns>
		/// <see cref="T:System.ComponentModel.EventHandlerList" />,zawierający obiekty klasy <see cref="T:System.ComponentModel.EventHandlerList.ListEntry" />.
		/// </returns>
		protected EventHandlerList Events { get; }

        /// <summary>
        /// Występuje, gdy proces kończy działanie.
        /// </summary>
        public event EventHandler<EventArgs> ProcessExited
		{
			add
			{
				this.Events.AddHandler(FileViewer.ProcessExitedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(FileViewer.ProcessExitedEventKey, value);
			}
		}


		/// <summary>
		/// One shared key per type identifies the ProcessExited handlers in each instance's Events
		/// list.
		/// </summary>
		private static readonly object ProcessExitedEventKey = new object();
    }
}
