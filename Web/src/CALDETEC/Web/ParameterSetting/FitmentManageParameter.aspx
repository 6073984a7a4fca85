<%@ Page Language="C#" AutoEventWireup="false" ClassName="FitmentManageParameter_aspx" Inherits="CALDETEC.Web.ParameterSetting.FitmentManageParameter" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdParameter" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sParameterName" /><asp:BoundColumn DataField="sParameterCaption" /><asp:BoundColumn DataField="sParameterValue" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
参数名称 <asp:TextBox ID="txtParameterName" runat="server" />
参数值 <asp:TextBox ID="txtParameterValue" runat="server" />
<asp:TextBox ID="txtModule" style="display:none" runat="server" />
<asp:TextBox ID="txtnID" style="display:none" runat="server" />
名称 <asp:TextBox ID="txtsName" runat="server" />
参数 <asp:DropDownList ID="ddlParameter" runat="server" AutoPostBack="true"><asp:ListItem Value="FitmentStandard">装修标准</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtSatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
