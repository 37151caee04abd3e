<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.AddRemoveDisable" %>
<html>
<head><title>Add, Remove and Disable Items</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>Click a sub-item: under Add Item it adds a sibling, under Remove Item it removes itself, under Disable Item it is disabled.</p>
	<wm:WebMenu id="WebMenu1" runat="server" AutoPostBack="true" Height="70px">
		<Items>
			<wm:MenuItem Text="Add Item">
				<Items>
					<wm:MenuItem Text="Apple" />
					<wm:MenuItem Text="Banana" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Remove Item">
				<Items>
					<wm:MenuItem Text="Cherry" />
					<wm:MenuItem Text="Damson" />
					<wm:MenuItem Text="Elder" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Disable Item">
				<Items>
					<wm:MenuItem Text="Fig" />
					<wm:MenuItem Text="Grape" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
</form>
</body>
</html>
