/*
 * Uploads a file's content over a package stream as an rsync-style delta. The server sends a block
 * size and checksums of the blocks it holds. The uploader scans the local data with a rolling weak
 * hash and confirms each hit with a strong hash. Runs of consecutive matched blocks go out as copy
 * packages, and all other bytes go out as write packages, deflated only when that makes them
 * shorter. FileUploader adds a new file and reads its id back, while FileOverwriter replaces an
 * existing file by id.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using RSyncLib;
using RSyncLib.Checksums;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages;
using RSyncLib.Utilities;

namespace IBARDConnector.RSync
{
	internal class FileUploader
	{
		public long FileId { get; protected set; }
		
		protected IFileSource FileSource;
		protected PackageOrientedStream _poStream;

		/// <summary>
		/// Milliseconds during which a run of matched blocks may keep growing, measured by the
		/// stopwatch in SendFileDifference.
		/// </summary>
		private const int MatchingBlocksMaxGatherTime = 2000;

		protected long _bytesSent = 0;
		protected bool _compressPackages;
		protected float _progress = 0;
		/// <summary>
		/// Matching goes on only while the hash table holds more entries than this.
		/// </summary>
		private const int MinServerHashes = 0;

		protected DataPackage _initPackage;
		
		protected FileUploader(PackageOrientedStream poStream, IFileSource fileSource)
		{
			_poStream = poStream;
			FileSource = fileSource;
		}
		
		public FileUploader(PackageOrientedStream poStream, string fileName, long parentId, IFileSource fileSource) 
			: this(poStream, fileSource)
		{
			_initPackage =
			  new AddFilePackageV6(parentId, fileName, fileSource.Length, DateTime.Now, 0,
			                       ContentTypes.GetMimeType(Path.GetExtension(fileName)), 0, CompressionType.Normal);
		}

		/// <summary>
		/// The protocol fixes the call order: the init package, then the subclass reply step, then
		/// the delta exchange for a non-empty source only, then the server's success package, then
		/// our own OK. An empty source skips all checksum traffic.
		/// </summary>
		public void UploadFile()
		{
				_poStream.SendPackage(_initPackage);
				
				AdditionalPackageOperations();

				if (FileSource.Length > 0) {
					HandleFileUpload();
				}
				OperationSuccessfulPackage result = new OperationSuccessfulPackage(_poStream.ReadPackage());
				
				Close(true);
		}

		protected virtual void AdditionalPackageOperations()
		{
			NumberValuePackage addFileResponse = new NumberValuePackage(_poStream.ReadPackage());
			// For an added file, the DataSize of this number package carries the new file's id.
			FileId = addFileResponse.DataSize;
		}
		
		
		
		protected void HandleFileUpload() { 
				// The first number is the size of content the server already holds, and it only
				// feeds the starting progress value.
				NumberValuePackage tempContentCommittedPackage = new NumberValuePackage(_poStream.ReadPackage());

				long blockSize /* block size [strong hash|weak hash] */ = new NumberValuePackage(_poStream.ReadPackage()).DataSize;
				long serverHashesCount /* server hashes count */ = new NumberValuePackage(_poStream.ReadPackage()).DataSize;
				
				HashDataTable serverHashes = new HashDataTable();
				long remainingServerHashesCount = serverHashesCount;
				// Checksum lists arrive in parts until their counts add up to the announced total.
				// A total of zero reads no lists.
				while (remainingServerHashesCount > 0) {
					ChecksumsListPackage partOfServerHashes = new ChecksumsListPackage(_poStream.ReadPackage());
					remainingServerHashesCount -= partOfServerHashes.Checksums.Count;
					serverHashes.Add(partOfServerHashes.Checksums);
				}
				_bytesSent = 0;
				SendFileDifference(serverHashes, (int)blockSize, tempContentCommittedPackage.DataSize);
		}		

		protected void SendFileDifference(HashDataTable serverHashes, int blockSize, long serverTemporaryFileSize)
		{
			// The buffer is twice the larger of blockSize and 32768, for example 65536 bytes for a
			// 1024-byte block. Leftovers moved to the front are always shorter than one block, so
			// the buffer always has room for at least one more full block.
			byte[] data = new byte[(Math.Max(blockSize, 32768) * 2)];
			int numberOfBytesInBuffer = 0;
			int idxBeginOfNotMatchingData = 0;
			int idxBeginOfNextBlockToRead = 0;
			byte removedByte = 0;
			try {
				if (serverTemporaryFileSize < 0) {
					throw new Exception("RSyncInvalidValueReceivedException");
				}
				if (serverTemporaryFileSize == 0 || FileSource.Length <= 0) {
					_progress = 0.0f;
				}
				else {
					// Starting progress is the server's size as a percentage of the source length.
					// For example, 250 of 1000 bytes gives 25, and a result above 100 falls back
					// to 0.
					_progress = serverTemporaryFileSize * 100.0f / FileSource.Length;
					if (_progress > 100.0f) { _progress = 0.0f; }
					else if (_progress < 0.0f) { _progress = 0.0f; }
				}
				bool cont = ShoudContinueCheckingHashes(serverHashes);
				Stopwatch sw = Stopwatch.StartNew();
				CopyFileChunkPackage matchedBlocksPackage = null;

				bool initHashes = true;
				while (true) {
					// A zero read ends the loop at once. Bytes gathered on that pass are not
					// hashed and are sent as literal data after the loop.
					if (ReadBlockFromSource(blockSize, data, ref numberOfBytesInBuffer)) {
						break;
					}

					if (cont) {
						int idxEndOfBlock = idxBeginOfNextBlockToRead + blockSize;
						HashData hash = new HashData();

						// The window covers blockSize bytes starting at idxBeginOfNextBlockToRead
						// and is tested while it fits inside the buffered data.
						while (cont == true && idxEndOfBlock <= numberOfBytesInBuffer) {
							if (initHashes) {
								hash.WeakHash = WeakHash.ComputeHash(data, idxBeginOfNextBlockToRead, (uint)blockSize);
								initHashes = false;
							}
							else {
								// After a one-byte slide, the weak hash is updated from the byte
								// that left the window and the byte that entered it. initHashes
								// forces a full hash after a match or a refill.
								hash.WeakHash = WeakHash.RollHash(hash.WeakHash, blockSize, removedByte, data[idxEndOfBlock - 1]);
							}
							// Only a weak-hash hit pays for the strong hash, and GetEntry then
							// decides whether the block really matches.
							if (serverHashes.Contains(hash.WeakHash)) {
								hash.StrongHash = new StrongHash().ComputeHash(data, idxBeginOfNextBlockToRead, blockSize);
								HashData entry = serverHashes.GetEntry(hash);
								if (entry != null) {
									// Unmatched bytes before the window are flushed first, so the
									// server receives the data in file order.
									if (idxBeginOfNextBlockToRead > idxBeginOfNotMatchingData) {
										SendData(data, idxBeginOfNotMatchingData, idxBeginOfNextBlockToRead - idxBeginOfNotMatchingData);
										idxBeginOfNotMatchingData = idxBeginOfNextBlockToRead;
									}
									bool startNewMatch = false;
									if (matchedBlocksPackage != null) {
										// A run grows only while server block numbers follow on
										// and the stopwatch reads at most
										// MatchingBlocksMaxGatherTime. For example, run 4..6
										// followed by block 7 becomes 4..7, but block 9 sends 4..6
										// and starts 9..9.
										if ((matchedBlocksPackage.LastBlockIndex + 1 == entry.BlockNumber) && sw.ElapsedMilliseconds <= MatchingBlocksMaxGatherTime) {
											matchedBlocksPackage.LastBlockIndex = entry.BlockNumber;
										}
										else {
											SendCopyFileChunkPackage(matchedBlocksPackage);
											sw.Reset();

											startNewMatch = true;

											// Once a run is sent, RemoveLowerEntries is called
											// with the new block number and the check flag is
											// recomputed, so matching stops when the table
											// empties.
											serverHashes.RemoveLowerEntries(entry.BlockNumber);
											cont = ShoudContinueCheckingHashes(serverHashes);
										}
									}
									else {
										startNewMatch = true;
									}

									if (startNewMatch) {
										matchedBlocksPackage = new CopyFileChunkPackage(entry.BlockNumber, entry.BlockNumber);
									}

									// The window jumps past the matched block, and the next window
									// is hashed from scratch.
									idxBeginOfNextBlockToRead = idxEndOfBlock;
									idxEndOfBlock = idxBeginOfNextBlockToRead + blockSize;

									idxBeginOfNotMatchingData = idxBeginOfNextBlockToRead;
									initHashes = true;
									continue;
								}
							}
							// On no match, the window slides by one byte and the leaving byte is
							// kept for the rolling hash. Any pending run is sent, because the next
							// match can no longer be adjacent to it.
							removedByte = data[idxBeginOfNextBlockToRead];
							idxBeginOfNextBlockToRead++;
							idxEndOfBlock++;
							if (matchedBlocksPackage != null) {
								SendCopyFileChunkPackage(matchedBlocksPackage);
								matchedBlocksPackage = null;
							}
						}
					}
					else {
						// With no hashes left to check, all buffered data is treated as unmatched.
						idxBeginOfNextBlockToRead = numberOfBytesInBuffer;
					}

					if (idxBeginOfNextBlockToRead > idxBeginOfNotMatchingData) {
						SendData(data, idxBeginOfNotMatchingData, idxBeginOfNextBlockToRead - idxBeginOfNotMatchingData);
						idxBeginOfNotMatchingData = idxBeginOfNextBlockToRead;
					}

					// The unscanned tail, shorter than one block, moves to the front so the next
					// read can extend it.
					Array.Copy(data, idxBeginOfNotMatchingData, data, 0, numberOfBytesInBuffer - idxBeginOfNotMatchingData);
					numberOfBytesInBuffer -= idxBeginOfNotMatchingData;
					idxBeginOfNotMatchingData = 0;
					idxBeginOfNextBlockToRead = 0;
					initHashes = true;
				}

				// A run still pending at the end of the data is sent before the trailing literal
				// bytes.
				if (matchedBlocksPackage != null) {
					SendCopyFileChunkPackage(matchedBlocksPackage);
					matchedBlocksPackage = null;
				}

				if (idxBeginOfNotMatchingData < numberOfBytesInBuffer) {
					SendData(data, idxBeginOfNotMatchingData, numberOfBytesInBuffer - idxBeginOfNotMatchingData);
				}
			}
			catch (DirectoryNotFoundException) {
				throw;
			}
			catch (FileNotFoundException) {
				throw;
			}
			catch (IOException) {
				throw;
			}
		}

		private static bool ShoudContinueCheckingHashes(HashDataTable serverHashes)
		{
			// The result is also written to the console.
			bool ret = serverHashes.Count > MinServerHashes;
			Console.WriteLine("Shoud NOT ContinueCheckingHashes {0}", ret);
			return ret;
		}

		/// <summary>
		/// Fills the buffer from its current level until at least length bytes are held, and one
		/// read may take more, up to the buffer's end. It returns true as soon as any read returns
		/// zero.
		/// </summary>
		private bool ReadBlockFromSource(int length, byte[] buffer, ref int numberOfBytesInBuffer)
		{
			bool wasZero = false;
			do {
				int k = FileSource.Read(buffer, numberOfBytesInBuffer, buffer.Length - numberOfBytesInBuffer);
				if (k == 0) { wasZero = true; break; }
				numberOfBytesInBuffer += k;
			} while (numberOfBytesInBuffer < length);
			return wasZero;
		}

		private void SendData(byte[] data, int offset, int size)
		{
			using (MemoryStream zippedData = new MemoryStream(size)) {
				long zippedDataLength;
				// While _compressPackages is false, the length is set to Int64.MaxValue, so the
				// raw branch is taken.
				if (_compressPackages) {
					// leaveOpen keeps the memory stream usable after the deflate stream is
					// disposed, and disposing writes the final block before Length is read.
					using (DeflateStream zs = new DeflateStream(zippedData, CompressionMode.Compress, true)) {
						zs.Write(data, offset, size);
						zs.Flush();
					}
					zippedDataLength = zippedData.Length;
				}
				else {
					zippedDataLength = Int64.MaxValue;
				}

				// Deflated data is sent only when it is shorter than the raw bytes. For example,
				// 4000 bytes deflating to 1200 go out deflated and add 1200 to _bytesSent, while a
				// result of 4100 sends the raw bytes.
				if (zippedDataLength >= size) {
					byte[] nakedData = new byte[size];
					Array.Copy(data, offset, nakedData, 0, size);
					WriteFileChunkPackage wfcp = new WriteFileChunkPackage(nakedData);
					SendWriteFileChunkPackage(wfcp);
					_bytesSent += wfcp.Data.Length;
				}
				else {
					DeflatedWriteFileChunkPackage wfcp = new DeflatedWriteFileChunkPackage(zippedData.ToArray(), size);
					SendWriteFileChunkPackage(wfcp);
					_bytesSent += zippedDataLength;
				}
			}

		}

		private void SendCopyFileChunkPackage(DataPackage copyFileChunkPkg)
		{
			_poStream.SendPackage(copyFileChunkPkg);
			UpdateProgress();
		}

		private void SendWriteFileChunkPackage(DataPackage writeFileChunkPkg)
		{
			_poStream.SendPackage(writeFileChunkPkg);
			UpdateProgress();
		}

		private void SendWriteFileChunkPackage(DeflatedWriteFileChunkPackage writeFileChunkPkg)
		{
			_poStream.SendPackage(writeFileChunkPkg);
			UpdateProgress();
		}

		private void UpdateProgress()
		{
			// Only caps the progress value at 100 after each package is sent.
			if (_progress > 100.0f) {
				_progress = 100.0f;
			}
		}

		protected void Close(bool success)
		{
			if (success)
			{
				_poStream.SendOk();
			}
		}

	}
	/// <summary>
	/// The file id is known from the constructor, so the empty AdditionalPackageOperations override
	/// reads no id reply.
	/// </summary>
	internal class FileOverwriter : FileUploader
	{
		public FileOverwriter(PackageOrientedStream poStream, long fileId, IFileSource fileSource) : base(poStream, fileSource)
		{
			FileSource = fileSource;
			_initPackage = new OverwriteFilePackageV6(fileId, fileSource.Length, DateTime.Now, 0, string.Empty, 0, CompressionType.Normal);
			FileId = fileId;
		}

		protected override void AdditionalPackageOperations()
		{
		}
	}
}
