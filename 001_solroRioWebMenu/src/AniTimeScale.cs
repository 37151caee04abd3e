/*
 * Timing curves for menu animation steps; Linear is the enum's zero value.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace solroRio.WebMenu
{
    public enum AniTimeScale
    {
        Linear,
        ExpoAccelerate,
        ExpoDecelerate,
        QuadAccelerate,
        QuadDecelerate
    }
}
