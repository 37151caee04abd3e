<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.ServerEvent" %>
<html>
<head><title>Server Event</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" AutoPostBack="true" Width="150px">
		<Items>
			<wm:MenuItem Text="File">
				<Items>
					<wm:MenuItem Text="Open" />
					<wm:MenuItem Text="Save" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Help" />
		</Items>
	</wm:WebMenu>
	<asp:Literal id="literalSelectItem" runat="server" />
</form>
</body>
</html>
