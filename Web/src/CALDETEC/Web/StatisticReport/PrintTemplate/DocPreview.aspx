<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocPreview_aspx" Inherits="Sales.StatisticReport.PrintTemplate.Print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="imageBack" runat="server" />
<asp:Panel ID="pnlDoc" runat="server" />
<asp:Label ID="lblVersion" runat="server" />
文档类型 <asp:DropDownList ID="ddlDocType" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSaveData" runat="server" AlternateText="保存数据" />
<asp:ImageButton ID="btnAdjust" runat="server" AlternateText="调整" />
<asp:ImageButton ID="btnPrint" runat="server" AlternateText="打印" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="btnSaveLocation" runat="server" AlternateText="保存位置" />
<asp:DataGrid ID="dgPage" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="nDocumentPageNum" /><asp:BoundColumn DataField="sBackImage" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtDataObjectID" style="display:none" runat="server" />
值 <asp:TextBox ID="txtValue" runat="server" />
文档类型代码 <asp:TextBox ID="txtDocType" runat="server" />
<asp:Label ID="lbLink" runat="server" />
<asp:TextBox ID="txtLink" style="display:none" runat="server" />
<asp:TextBox ID="txtTop" style="display:none" runat="server" />
<asp:TextBox ID="txtLeft" style="display:none" runat="server" />
</form>
</body>
</html>
