/*
 * Writes a WebMenu and its item tree to XML and reads it back. Reflection over properties tagged
 * MenuProperty(true) picks which values are written as attributes. Writing builds the whole
 * document in memory first and only then copies it to the target stream or file. The output nests
 * WebMenu, then Root holding the menu's own values, then a SubMenu element and an Items element of
 * Item elements, each of which can repeat SubMenu and Items. Reading walks the same shape and sets
 * properties from attributes by name.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.IO;


namespace solroRio.WebMenu
{
    /// <summary>
    /// Every method is static and the internal constructor is empty, so instances hold no state.
    /// </summary>
    class MenuXmlSerializer
    {
        internal MenuXmlSerializer()
        {
        }

        /// <summary>
        /// Nothing reaches outstr unless the whole document was built; on success the complete
        /// buffer is copied from its start. Any failure is rethrown as a plain Exception that
        /// carries the same message, with the original as inner exception.
        /// </summary>
        internal static void SaveToStream(Stream outstr,WebMenu menu)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlTextWriter xmlWrt = new XmlTextWriter(memoryStream, Encoding.UTF8);
                try
                {
                    if (WriteXML(ref xmlWrt, ref menu))
                    {
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.WriteTo(outstr);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    if (xmlWrt != null)
                    {
                        xmlWrt.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same build-then-copy order as SaveToStream, but the buffer is decoded to a
        /// string and written out as text.
        /// </summary>
        internal static void SaveToFile(String xmlPath, WebMenu menu)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The reader shares the buffer with the writer and reads it back as text after the
                // rewind below.
                StreamReader sr = new StreamReader(memoryStream, Encoding.UTF8);
                XmlTextWriter xmlWrt = new XmlTextWriter(memoryStream, Encoding.UTF8);

                try
                {
                    if (WriteXML(ref xmlWrt, ref menu))
                    {
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        // Opening with append=false truncates any existing file, so it is opened
                        // only once the XML is built.
                        using (StreamWriter file = new StreamWriter(xmlPath, false, Encoding.UTF8))
                        {
                            file.Write(sr.ReadToEnd());
                            file.Flush();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    if (xmlWrt != null)
                    {
                        xmlWrt.Close();
                    }

                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Layout: WebMenu with a Version attribute, then Root, which WriteProperty leaves open
        /// because isSub is false, so SubMenu and Items land inside it. The WriteEndElement below
        /// closes Root and WriteEndDocument closes WebMenu. Returns true whenever no exception is
        /// thrown.
        /// </summary>
        static bool WriteXML(ref XmlTextWriter xmlWrt, ref WebMenu menu)
        {
            xmlWrt.Formatting = Formatting.Indented;
            xmlWrt.Indentation = 2;
            xmlWrt.WriteStartDocument();
            xmlWrt.WriteComment("WebMenu.NET");

            xmlWrt.WriteStartElement("WebMenu");
            xmlWrt.WriteAttributeString("Version", "1.2.0.0");

            object obj = menu;
            WriteProperty(ref xmlWrt, ref obj, "Root", false);

            obj = menu.SubMenuSettings;
            WriteProperty(ref xmlWrt, ref obj, "SubMenu", true);
            MenuItems items = menu.Items; WriteItems(ref xmlWrt, ref items);

            xmlWrt.WriteEndElement();
            xmlWrt.WriteEndDocument();
            xmlWrt.Flush();
            return true;
        }

        /// <summary>
        /// Opens an Item element for the item's own values and leaves it open. The padding and
        /// image helpers follow as child elements only when one of their values differs from its
        /// default. SubMenu and the child Items come next, and the final WriteEndElement closes
        /// Item.
        /// </summary>
        static void WriteItem(ref XmlTextWriter xmlWrt, ref MenuItem mItem)
        {
            object obj = mItem;
            WriteProperty(ref xmlWrt, ref obj, "Item", false);

            obj = mItem.TextPadding;
            WriteProperty(ref xmlWrt, ref obj, "TextPad", true);

            obj = mItem.ImageInfo;
            WriteProperty(ref xmlWrt, ref obj, "ImageInfo", true);

            obj = mItem.LeftIconInfo;
            WriteProperty(ref xmlWrt, ref obj, "LeftIcon", true);

            obj = mItem.RightIconInfo;
            WriteProperty(ref xmlWrt, ref obj, "RightIcon", true);

            obj = mItem.ImageInfo;
            WriteProperty(ref xmlWrt, ref obj, "ImageInfo", true);

            WriteSubMenuSettings(ref xmlWrt, ref mItem);

            MenuItems subItems = mItem.Items;
            WriteItems(ref xmlWrt, ref subItems);

            xmlWrt.WriteEndElement();
        }

        /// <summary>
        /// An empty collection writes nothing, so leaf items carry no Items element. Items are
        /// written in index order, recursing through WriteItem.
        /// </summary>
        static void WriteItems(ref XmlTextWriter xmlWrt, ref MenuItems items)
        {
            int cnt = items.Count;
            if (cnt > 0)
            {
                xmlWrt.WriteStartElement("Items");
                MenuItem item;
                for (int i = 0; i < cnt; i++)
                {
                    item = items[i];
                    WriteItem(ref xmlWrt, ref item);
                }
                xmlWrt.WriteEndElement();
            }
        }

        static void WriteSubMenuSettings(ref XmlTextWriter xmlWrt, ref MenuItem mItem)
        {
            // SubMenu is always opened (isSub=false), even when empty, because Toggle has to nest
            // inside it. The WriteEndElement below closes it.
            object subMenu = mItem.SubMenuSettings; WriteProperty(ref xmlWrt, ref subMenu , "SubMenu", false);
            subMenu = mItem.SubMenuSettings.ToggleSetting; WriteProperty(ref xmlWrt, ref subMenu, "Toggle", true);
            xmlWrt.WriteEndElement();
        }

        /// <summary>
        /// With isSub false the element is always opened and left open for the caller to close.
        /// With isSub true it opens only on the first attribute written and is closed here, so a
        /// helper whose values are all default leaves no element. For example, a Padding with Left
        /// 12px and the other sides at their defaults writes one TextPad element with a single Left
        /// attribute of 12px.
        /// </summary>
        static void WriteProperty(ref XmlTextWriter xmlWrt,ref object value, string propName, bool isSub)
        {

            object val;
            bool started = false;
            if (!isSub)
            {
                started = true;
                xmlWrt.WriteStartElement(propName);
            }
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value);
            foreach (PropertyDescriptor pd in pdc)
            {
                // Only properties marked with MenuPropertyAttribute.Yes are considered, and null
                // values are skipped.
                if (pd.Attributes.Contains(MenuPropertyAttribute.Yes))
                {
                    val = pd.GetValue(value);
                    if (val != null)
                    {
                        if (IsValueToWrite(ref value ,pd, ref val))
                        {
                            if (!started)
                            {
                                started = true;
                                xmlWrt.WriteStartElement(propName);
                            }
                            // Each value becomes text through its property's own TypeConverter,
                            // the same converter ReadPropertyValue uses to parse it back.
                            xmlWrt.WriteAttributeString(pd.Name, pd.Converter.ConvertToString(val));
                        }
                    }
                }

            }
            if (started)
            {
                if (isSub)
                {
                    xmlWrt.WriteEndElement();
                }
            }

        }

        /// <summary>
        /// Returns true when the value should be written: it is non-empty and
        /// differs from its DefaultValue. Comparison is by ToString, so for example Unit 10px
        /// against "10px" counts as default. Empty strings are never written.
        /// </summary>
        static bool IsValueToWrite(ref object value ,PropertyDescriptor pd, ref object val)
        {
            if (val != null && val.ToString().Length > 0)
            {
                // The DefaultValue is looked up again by property name on the object itself.
                DefaultValueAttribute att = (DefaultValueAttribute)TypeDescriptor.GetProperties(value)[pd.Name].Attributes[typeof(DefaultValueAttribute)];
                if ((att == null) || (att.Value == null) || (att.Value.ToString() != val.ToString()))
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// XmlResolver is null, so external DTDs and entities are not fetched while loading. Load
        /// and read errors are rewrapped the same way as in the save methods.
        /// </summary>
        internal static void LoadFromFile(String xmlPath, WebMenu readInto)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(xmlPath);
                ReadXML(xmlDocument, readInto);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The stream is read as UTF-8, and disposing the reader at the end of the using block also
        /// closes instream.
        /// </summary>
        internal static void LoadFromStream(Stream instream, WebMenu readInto)
        {
            using (StreamReader sr = new StreamReader(instream, Encoding.UTF8))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                try
                {
                    xmlDocument.Load(sr);
                    ReadXML(xmlDocument, readInto);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Only Root children of the document element are read. Inside Root, SubMenu fills the
        /// menu's submenu settings and Items appends items to the menu; other element names are
        /// ignored. Items are added to whatever readInto already holds, and nothing is cleared
        /// first.
        /// </summary>
        static void ReadXML(XmlDocument xmlDocument, WebMenu readInto)
        {
            XmlNodeList rootNodes = xmlDocument.DocumentElement.ChildNodes;
            foreach (XmlElement rootNode in rootNodes)
            {
                if (rootNode.Name == "Root")
                {
                    object obj = readInto;
                    ReadPropertyValue(rootNode, ref obj);

                    foreach (XmlElement elementNode in rootNode.ChildNodes)
                    {
                        string text = elementNode.Name;
                        if (text == "SubMenu")
                        {
                            ReadSubMenu(elementNode, readInto.SubMenuSettings);
                        }
                        else if (text == "Items")
                        {
                            MenuBase menu = readInto;
                            ReadItems(elementNode, ref menu);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds a new item, applies its own attributes, then applies its helper and child
        /// elements in document order. The item is added to parent only after its whole subtree is
        /// filled. A repeated ImageInfo element just applies its attributes again to the same
        /// object.
        /// </summary>
        static void ReadItem(XmlElement itemNode, MenuBase parent)
        {
            MenuItem mItem = new MenuItem();

            object obj = mItem;
            ReadPropertyValue(itemNode, ref obj);

            foreach (XmlElement elementNode in itemNode.ChildNodes)
            {
                string text = elementNode.Name;
                if (text == "TextPad")
                {
                    obj = mItem.TextPadding;
                    ReadPropertyValue(elementNode, ref obj);
                }
                else if (text == "LeftIcon")
                {
                    obj = mItem.LeftIconInfo;
                    ReadPropertyValue(elementNode, ref obj);
                }
                else if (text == "RightIcon")
                {
                    obj = mItem.RightIconInfo;
                    ReadPropertyValue(elementNode, ref obj);
                }
                else if (text == "ImageInfo")
                {
                    obj = mItem.ImageInfo;
                    ReadPropertyValue(elementNode, ref obj);
                }
                else if (text == "SubMenu")
                {
                    ReadSubMenu(elementNode, mItem.SubMenuSettings);
                }
                else if (text == "Items")
                {
                    MenuBase proxy = mItem;
                    ReadItems(elementNode, ref proxy);
                }
            }
            parent.Items.Add(mItem);
        }

        /// <summary>
        /// Only Item children are read, and each is appended to parent in document order.
        /// </summary>
        static void ReadItems(XmlElement itemsNode, ref MenuBase parent)
        {
            foreach (XmlElement elementNode in itemsNode.ChildNodes)
            {
                string text = elementNode.Name;
                if (text == "Item")
                {
                    ReadItem(elementNode, parent);
                }
            }
        }

        /// <summary>
        /// Applies the SubMenu attributes to settings, then any Toggle child to its ToggleSetting;
        /// other children are ignored.
        /// </summary>
        static void ReadSubMenu(XmlElement subMenuNode, SubMenuSettings settings)
        {

            object subMenuProxy = settings; ReadPropertyValue(subMenuNode, ref subMenuProxy);
            foreach (XmlElement elementNode in subMenuNode.ChildNodes)
            {
                if (elementNode.Name == "Toggle")
                { subMenuProxy = settings.ToggleSetting; ReadPropertyValue(elementNode, ref subMenuProxy); }
                
            }
        }

        /// <summary>
        /// Each attribute is matched to a property by exact name, with no MenuProperty check, and
        /// parsed with the current culture; unknown names are ignored. Any exception is swallowed,
        /// so a bad value silently stops the loop and leaves the later attributes on this element
        /// unapplied.
        /// </summary>
        static void ReadPropertyValue(XmlElement elementNode, ref object value)
        {
            try
            {
                PropertyDescriptor pd;
                XmlAttribute attribute; 
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value);
                for (int i = 0; i < elementNode.Attributes.Count; i++)
                {
                    attribute = elementNode.Attributes[i];
                    if (attribute.Value != null)
                    {
                        pd = pdc[attribute.Name];
                        if (pd != null)
                        {
                            pd.SetValue(value, pd.Converter.ConvertFromString(null, System.Globalization.CultureInfo.CurrentCulture, attribute.Value));
                        }
                    }
                }          
            }
            catch
            {
            }

        }



    }
}
