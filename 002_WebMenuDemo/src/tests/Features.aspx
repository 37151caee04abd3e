<%@ Page Language="C#" %>
<%-- The browser tests' own page: toggles, navigation, scroll buttons and a context menu. --%>
<html>
<head><title>Features</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" StyleSheetPath="../WebMenu.css">
		<Items>
			<wm:MenuItem Text="Options" SubMenuSettings-ToggleSetting-ToggleType="CheckBox" SubMenuSettings-ToggleSetting-Width="16px"
				SubMenuSettings-ToggleSetting-urlOn="~/images/scroll_up.gif" SubMenuSettings-ToggleSetting-urlOff="~/images/scroll_down.gif">
				<Items>
					<wm:MenuItem Text="Bold" />
					<wm:MenuItem Text="Italic" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Go" NavigateUrl="../ServerEvent.aspx" />
			<wm:MenuItem Text="Long" SubMenuSettings-ShowScrollBar="true" SubMenuSettings-Height="60px">
				<Items>
					<wm:MenuItem Text="One" /><wm:MenuItem Text="Two" /><wm:MenuItem Text="Three" />
					<wm:MenuItem Text="Four" /><wm:MenuItem Text="Five" /><wm:MenuItem Text="Six" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
	<asp:Button id="btnSubmit" runat="server" Text="Submit" />
	<wm:WebMenu id="ContextMenu1" runat="server" StyleSheetPath="../WebMenu.css" SubMenuSettings-IsContextMenu="true">
		<Items>
			<wm:MenuItem Text="Cut" />
			<wm:MenuItem Text="Copy" />
		</Items>
	</wm:WebMenu>
</form>
</body>
</html>
