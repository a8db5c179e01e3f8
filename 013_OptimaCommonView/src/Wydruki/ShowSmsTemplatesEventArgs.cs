/*
 * Carries a list of EMailTemplateLink entries for handlers to fill, plus the id of the default
 * template.
 */
using Optima.Common.Logic.Wydruki;
using System;
using System.Collections.Generic;

namespace Optima.Common.View.Wydruki
{
    public class ShowSmsTemplatesEventArgs : EventArgs
    {
        private readonly IList<EMailTemplateLink> templatesList;
        private int defTemplate;

        public ShowSmsTemplatesEventArgs()
        {
            // Created once here and exposed only through a getter, so the list is never null and
            // handlers add to it in place.
            this.templatesList = new List<EMailTemplateLink>();
        }

        public IList<EMailTemplateLink> TemplatesList => this.templatesList;

        /// <summary>
        /// Stays 0 until a handler sets it.
        /// </summary>
        public int DefaultTemplateId
        {
            get => this.defTemplate;
            set => this.defTemplate = value;
        }
    }
}
