/*
 * Resolves help addresses and hands them on: each public method asks a HelpUrlProvider for a URL
 * by main page, path, procedure or help id with a context id, or message id, then passes it to
 * UrlRunner.Run with an empty second argument.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.Help;

namespace Optima.Common.Logic.Help
{
    public class HelpRunner
    {
        private readonly UrlRunner _urlRunner;
        private readonly HelpUrlProvider _helpUrlProvider;

        public HelpRunner(IOptimaContext context)
        {
            _urlRunner = new UrlRunner(context);
            // The provider is built only from context.Version, so every lookup by this instance
            // uses the version read at construction.
            _helpUrlProvider = new HelpUrlProvider(context.Version);
        }

        public void RunMain()
        {
            string helpUrl = _helpUrlProvider.GetMain();
            _urlRunner.Run(helpUrl, String.Empty);
        }

        public void Run(string path)
        {
            string helpUrl = _helpUrlProvider.GetByPath(path);
            _urlRunner.Run(helpUrl, String.Empty);
        }

        public void Run(ProcedureId procedureId, int contextId)
        {
            string helpUrl = _helpUrlProvider.GetById(procedureId, contextId);
            _urlRunner.Run(helpUrl, String.Empty);
        }

        public void Run(int helpId, int contextId)
        {
            string helpUrl = _helpUrlProvider.GetById(helpId, contextId);
            _urlRunner.Run(helpUrl, String.Empty);
        }

        public void Run(OptimaMessageId messageId)
        {
            string helpUrl = _helpUrlProvider.GetByMessageId(messageId);
            _urlRunner.Run(helpUrl, String.Empty);
        }
    }
}
