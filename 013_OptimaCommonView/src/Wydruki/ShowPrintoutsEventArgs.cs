/*
 * Carries the printout-set links a view should show, together with a default printout and a
 * default set that handlers may choose and public preview and auto-test flags. The two ID
 * properties turn a missing default into -1.
 */
using Optima.Common.Logic.Wydruki;
using System;
using System.Collections.Generic;

namespace Optima.Common.View.Wydruki
{
    public class ShowPrintoutsEventArgs : EventArgs
    {
        private readonly ICollection<PodlaczenieZestawuWydrukow> printoutsCollectionLinks;
        private Optima.Common.Logic.Wydruki.Wydruk defPrintout;
        private ZestawWydrukow defColl;

        /// <summary>
        /// Public fields that start as false. Callers set them, and this class does not read them.
        /// </summary>
        public bool preview;
        public bool recordAutoTest;


        public ShowPrintoutsEventArgs(
          ICollection<PodlaczenieZestawuWydrukow> printoutsCollectionLinks)


        {
            this.printoutsCollectionLinks = printoutsCollectionLinks;
        }

        public ICollection<PodlaczenieZestawuWydrukow> PrintoutsCollectionLinks => printoutsCollectionLinks;

        public Optima.Common.Logic.Wydruki.Wydruk DefaultPrintout
        {
            get => this.defPrintout;
            set => this.defPrintout = value;
        }

        public ZestawWydrukow DefaultPrintoutCollection
        {
            get => this.defColl;
            set => this.defColl = value;
        }

        /// <summary>
        /// Returns -1 when no default set is chosen and otherwise the set's ID, so -1 means no
        /// default.
        /// </summary>
        public int DefaultPrintoutCollectionID
        {
            get
            {
                if (this.DefaultPrintoutCollection == null)
                    return -1;
                return this.DefaultPrintoutCollection.ID;
            }
        }

        /// <summary>
        /// Follows the same rule as DefaultPrintoutCollectionID: -1 when no default printout is
        /// chosen.
        /// </summary>
        public int DefaultPrintoutID
        {
            get
            {
                if (this.DefaultPrintout == null)
                    return -1;
                return this.DefaultPrintout.ID;
            }
        }
    }
}
