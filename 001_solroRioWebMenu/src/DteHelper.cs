using System;
using System.Security.Cryptography;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Helper methods for design-time project access and value parsing.
	/// </summary>
	internal class DteHelper
	{
		public DteHelper()
		{}

        /// <summary>
        /// Follows ActiveDocument, then ProjectItem, then ContainingProject, then Properties, then
        /// Item("FullPath") and finally Value through reflection. A null anywhere along the chain,
        /// or any exception, gives an empty string.
        /// </summary>
        internal static string GetProjectFullPath(IServiceProvider provider)
        {
            string fullPath = string.Empty;
            try
            {
                // A null provider, which happens outside a design host, gives an empty string.
                if (provider == null)
                    return fullPath;

                //We will need to get reference to the current Page or UserControl
                Type type = Type.GetTypeFromCLSID(_dteGuid, false);
                if (type == null)
                    return fullPath;

                object o = provider.GetService(type);
                if (o == null)
                    return fullPath;

                //We have the reference to designer, which exposes
                //single property called ActiveDocument
                //we will need to get document name using this property
                object objDocument = type.InvokeMember("ActiveDocument", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, o, new object[] { });
                if (objDocument == null)
                    return fullPath;

                //the active document exposes a very crucial property at this point
                //its the ProjectItem, which inturn exposes the ContainingProject property
                //at this prompt we get a reference to current project
                object objItem = objDocument.GetType().InvokeMember("ProjectItem", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, objDocument, new object[] { });
                if (objItem == null)
                    return fullPath;

                object objProject = objItem.GetType().InvokeMember("ContainingProject", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, objItem, new object[] { });
                if (objProject == null)
                    return fullPath;

                //from the ContainingProject we can retrieve other project info.
                //we should be able to get path of project
                //first we must get the Properties property, which is a collection
                object objProperties = objProject.GetType().InvokeMember("Properties", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, objProject, new object[] { });
                if (objProperties == null)
                    return fullPath;

                //finally we are able to get the FullPath property
                object objItemProp = objProperties.GetType().InvokeMember("Item", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, objProperties, new object[] { "FullPath" });

                if (objItemProp == null)
                    return fullPath;

                //since the property returns a variant, we must retrieve its
                //actual value, using the Value constant
                object val = objItemProp.GetType().InvokeMember("Value", BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, objItemProp, new object[] { });
                if (val != null)
                    fullPath = val.ToString();
            }
            catch
            {
            }
            return fullPath;
        }

        /// <summary>
        /// Null or unparsable text gives 0px instead of an exception, for example "abc" gives 0px.
        /// </summary>
        internal static Unit ParseUnit(string s)
        {
            try
            {
                return s == null ? Unit.Pixel(0) : Unit.Parse(s);
            }
            catch
            {
                return Unit.Pixel(0);
            }
        }

        /// <summary>
        /// Null, non-numeric or out-of-range text gives 0.
        /// </summary>
        internal static int ParseInt(string s)
        {
            try
            {
                return s == null ? 0 : int.Parse(s);
            }
            catch
            {
                return 0;
            }
        }

        private static System.Guid _dteGuid = new System.Guid(78062356, 13033, 18658, 155, 135, 166, 54, 3, 69, 79, 62);
	}
}
