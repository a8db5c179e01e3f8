/*
 * Serializable IAppView implementation that also carries a SupportPrints flag, which the interface
 * does not declare.
 */
using System;

namespace TorvoVel.AppView.Implementation
{
    [Serializable]
    public class AppView : IAppView
    {
        public string Description { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool SupportPrints { get; set; }
        public int? DefaultPrintDefinitionId { get; set; }
    }
}
