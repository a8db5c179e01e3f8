/*
 * Carries the AiAgentBannerState that a banner changed to, fixed at construction and exposed
 * read-only through State for event handlers.
 */
using System;
using Optima.Common.Logic.AiAgent;

namespace Optima.Common.View.WinForms.Controls
{
    public sealed class AiAgentBannerStateChangedEventArgs : EventArgs
    {
        private readonly AiAgentBannerState _state;

        public AiAgentBannerStateChangedEventArgs(AiAgentBannerState state)
        {
            _state = state;
        }

        public AiAgentBannerState State
        {
            get { return _state; }
        }
    }
}
