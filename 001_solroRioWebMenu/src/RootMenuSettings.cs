namespace solroRio.WebMenu
{
    using System.ComponentModel;
    using System.Web.UI;
    /// <summary>
    /// Settings of the root menu, the one the WebMenu control itself renders.
    /// </summary>
    /// 
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RootMenuSettings : SubMenuSettings
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        internal RootMenuSettings(string prefix, StateBag bag) : base(prefix, bag)
        {
        }
    }
}
