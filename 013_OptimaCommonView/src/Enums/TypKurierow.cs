using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
    /// <summary>
    /// Rodzaj kuriera.
    /// </summary>
    public enum TypKurierow
    {
        /// <summary>
        /// Sendit
        /// </summary>
        [AttributedResourceKey(ResourceId.Sendit)]
        Sendit = 1,

        /// <summary>
        /// DPD
        /// </summary>
        [AttributedResourceKey(ResourceId.DPD)]
        DPD = 2,

        /// <summary>
        /// DHL
        /// </summary>
        [AttributedResourceKey(ResourceId.DHL)]
        DHL = 3,

        /// <summary>
        /// PocztaPolska
        /// </summary>
        [AttributedResourceKey(ResourceId.PocztaPolska)]
        PocztaPolska = 4,

        /// <summary>
        /// InPostPaczkomaty
        /// </summary>
        [AttributedResourceKey(ResourceId.InPostPaczkomaty)]
        InPostPaczkomaty = 5,

        /// <summary>
        /// InPostKurier
        /// </summary>
        [AttributedResourceKey(ResourceId.InPostKurier)]
        InPostKurier = 5,

        /// <summary>
        /// InPostAllegro
        /// </summary>
        [AttributedResourceKey(ResourceId.InPostKurier)]
        InPostAllegro = 6,


        /// <summary>
        /// InPostKurier repeats value 5 of InPostPaczkomaty, so the two names are equal and parsing
        /// 5 gives either one; InPostAllegro uses the InPostKurier label.
        /// </summary>
        [AttributedResourceKey(ResourceId.DalnerixShipping)]
        DalnerixShipping = 7
    }
}
