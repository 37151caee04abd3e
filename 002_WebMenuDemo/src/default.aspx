<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenu1._default" %>
