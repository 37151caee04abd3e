<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.Office2007" %>
<html>
<head><title>Office 2007</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" StyleSheetPath="Office2007.css" Width="300px" Height="26px"
		SubMenuSettings-ItemFlow="Horizontal" SubMenuSettings-cssClass="TopGroup">
		<Items>
			<wm:MenuItem Text="File" Width="100px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus"
				SubMenuSettings-cssClass="SubGroup">
				<Items>
					<wm:MenuItem Text="New" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
					<wm:MenuItem Text="Open" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
					<wm:MenuItem IsSeparator="true" Height="3px" />
					<wm:MenuItem Text="Exit" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Edit" Width="100px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus"
				SubMenuSettings-cssClass="SubGroup">
				<Items>
					<wm:MenuItem Text="Cut" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
					<wm:MenuItem Text="Copy" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
					<wm:MenuItem Text="Paste" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Help" Width="90px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus"
				SubMenuSettings-cssClass="SubGroup">
				<Items>
					<wm:MenuItem Text="About" DefaultStyle="SubItem" FocusStyle="SubItemFocus" ClickStyle="SubItemFocus" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
</form>
</body>
</html>
