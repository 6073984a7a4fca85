<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewPersonCustomerRelation_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewPersonCustomerRelation" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRelation" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="RelationName" /><asp:BoundColumn DataField="RelationID" /><asp:BoundColumn DataField="RelationFirstTelephone" /><asp:BoundColumn DataField="RelationTypeName" /><asp:BoundColumn DataField="RelationLeaderID" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtRelationName" runat="server" />
<asp:RadioButtonList ID="rblRelationSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ddlCertificationName" runat="server" />
<asp:TextBox ID="txtCertificationNo" runat="server" />
<asp:TextBox ID="txtRelationMobile" runat="server" />
<asp:TextBox ID="txtRelationFirstTelephone" runat="server" />
<asp:TextBox ID="txtRelationFax" runat="server" />
<asp:TextBox ID="txtRelationTelephone" runat="server" />
<asp:DropDownList ID="ddlRelationLeaderID" runat="server"><asp:ListItem Value="1">家人</asp:ListItem><asp:ListItem Value="2">朋友</asp:ListItem><asp:ListItem Value="3">同事</asp:ListItem><asp:ListItem Value="4">其他</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtRelationEmail" runat="server" />
<asp:TextBox ID="txtRelationRemark" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<uc1:UCButtonList ID="myRelationUCButtonList" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnRelationID" runat="server" />
</form>
</body>
</html>
