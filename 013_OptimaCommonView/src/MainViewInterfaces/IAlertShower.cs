/*
 * Returns the Point for placing the next alert of the given Size.
 */
using System.Drawing;

namespace Optima.Common.View.MainViewInterfaces {
    public interface IAlertShower {
        Point GetNextAlertLocation(Size alertSize);
    }
}
