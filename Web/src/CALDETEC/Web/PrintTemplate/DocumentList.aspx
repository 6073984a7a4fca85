<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocumentList_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocumentList" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgProject" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" DataTextField="sProjectName" /><asp:BoundColumn DataField="nProjectID" /><asp:BoundColumn DataField="sCompanyName" /></Columns></asp:DataGrid>
<asp:Label ID="Label3" runat="server" />
数据源 <asp:DropDownList ID="ddlDataSource" runat="server" />
<asp:Label ID="Label2" runat="server" />
文档名称 <asp:TextBox ID="txtDocName" runat="server" />
<asp:Label ID="lable" runat="server" />
<asp:DataGrid ID="dgDocumentType" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="sDocumentName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:ButtonColumn CommandName="Delete" Text="删除" /><asp:BoundColumn DataField="nDocumentType" /><asp:BoundColumn DataField="nDataObjectID" /><asp:BoundColumn DataField="nPrintType" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
打印类型 <asp:DropDownList ID="ddlPrintType" runat="server"><asp:ListItem Value="1">打印</asp:ListItem><asp:ListItem Value="0">不打印</asp:ListItem></asp:DropDownList>
<uc1:UCButtonList ID="UCDocList" runat="server" />
</form>
</body>
</html>
