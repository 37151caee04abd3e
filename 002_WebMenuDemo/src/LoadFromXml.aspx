<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.LoadFromXml" %>
<html>
<head><title>Load From XML</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" />
</form>
</body>
</html>
