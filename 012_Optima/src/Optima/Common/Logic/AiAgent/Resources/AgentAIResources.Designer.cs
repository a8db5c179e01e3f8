using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.ViewResources
{
    /// <summary>
    /// Teksty agentow AI (AgentAIResources.resx).
    /// </summary>
    internal class AgentAIResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Optima.Common.Logic.ViewResources.AgentAIResources", typeof(AgentAIResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AgentAI_koniec_okresu_promocyjnego
        {
            get { return ResourceManager.GetString("AgentAI_koniec_okresu_promocyjnego", resourceCulture); }
        }

        internal static string AgentHR_trigger_fail
        {
            get { return ResourceManager.GetString("AgentHR_trigger_fail", resourceCulture); }
        }

        internal static string AgentHR_warning_insurance_deregister_fallback
        {
            get { return ResourceManager.GetString("AgentHR_warning_insurance_deregister_fallback", resourceCulture); }
        }

        internal static string AgentHR_warning_legal_basis_fallback
        {
            get { return ResourceManager.GetString("AgentHR_warning_legal_basis_fallback", resourceCulture); }
        }

        internal static string AgentHR_warning_legal_basis_not_applied
        {
            get { return ResourceManager.GetString("AgentHR_warning_legal_basis_not_applied", resourceCulture); }
        }

        internal static string AgentHR_warning_termination_mode_not_applied
        {
            get { return ResourceManager.GetString("AgentHR_warning_termination_mode_not_applied", resourceCulture); }
        }
    }
}
