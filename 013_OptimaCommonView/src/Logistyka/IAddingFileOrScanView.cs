/*
 * Stand-alone contract, not derived from IView. SaveAddedFileOrScan and OpenFileOnPageNo return
 * ints. CheckIBardFolder matches the CancelEventHandler signature, so it can be attached directly
 * to such events.
 */
using System.Collections.Generic;
using System.ComponentModel;
using OP_CSRSLib;
using Optima.Common.Logic;

namespace Optima.Common.View.Logistyka
{
	public interface IAddingFileOrScanView
	{
		string AddingFileName { set; }

		global::CDNBase.IOptimaObjectTypeInfo ItemInfo { get; }

		OptimaContext ParentOptimaContext { get; }

		int SaveAddedFileOrScan();

		IEnumerable<global::OP_CSRSLib.IDokRelacja> ConnectedItems { get; }

		void ViewSelectedObdFile(string fileName);

		void CheckIBardFolder(object sender, CancelEventArgs cancelEventArgs);

		int OpenFileOnPageNo();

		void ViewKSeFDocument();

		void ViewKSeFObdFile(string fileName);
	}
}
