/*
 * Animation directions for the menu; Auto is the default zero value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace solroRio.WebMenu
{
    public enum AniDirection
    {
        Auto,
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft
    }
}
