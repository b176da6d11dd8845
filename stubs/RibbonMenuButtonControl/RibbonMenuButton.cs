// Stand-in for the ribbon-style menu button library. The program only enables and disables
// these buttons and lays them out, so a plain WinForms Button is all it needs.
using System.Windows.Forms;

namespace RibbonMenuButtonControl
{
    public class RibbonMenuButton : Button
    {
    }
}
