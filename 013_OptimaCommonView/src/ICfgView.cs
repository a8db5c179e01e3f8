/*
 * Configuration view that takes a map from schema to string, loads a ConfigTreeNode tree, selects
 * nodes by ViewId and resets the active user control.
 */
using System.Collections.Generic;
using Optima.Common.Enums;
using Optima.Common.View.ConfigTree;

namespace Optima.Common.View
{
    public interface ICfgView : IView, IPresentableView, ICreationalView
    {
        IDictionary<ConfigurationSchema, string> ConfigSchemes { set; }
        bool IsUserControlActive { get; }
        void LoadTree(ConfigTreeNode node);
        void ResetActiveUserControlSettings();
        void SetNodeByViewId(ViewId viewId);
    }
}
