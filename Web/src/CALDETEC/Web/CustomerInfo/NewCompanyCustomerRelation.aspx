<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewCompanyCustomerRelation_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewCompanyCustomerRelation" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRelation" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="RelationName" /><asp:BoundColumn DataField="RelationID" /><asp:BoundColumn DataField="RelationFirstTelephone" /><asp:BoundColumn DataField="RelationLeaderName" /><asp:BoundColumn DataField="RelationHeadshipName" /><asp:BoundColumn DataField="RelationLeaderID" /></Columns></asp:DataGrid>
证件类别 <asp:DropDownList ID="ddlCertificationName" runat="server" />
上级 <asp:DropDownList ID="ddlRelationLeaderID" runat="server" DataTextField="RelationName" DataValueField="RelationID" />
证件号码 <asp:TextBox ID="txtCertificationNo" runat="server" />
职务 <asp:TextBox ID="txtHeadShip" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnRelationID" style="display:none" runat="server" />
<asp:Label ID="lblRelationFrame" runat="server" />
<asp:Label ID="lblRelationLeaderID" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
电子邮件 <asp:TextBox ID="txtRelationEmail" runat="server" />
传真 <asp:TextBox ID="txtRelationFax" runat="server" />
第一联系电话 <asp:TextBox ID="txtRelationFirstTelephone" runat="server" />
移动电话 <asp:TextBox ID="txtRelationMobile" runat="server" />
姓名 <asp:TextBox ID="txtRelationName" runat="server" />
备注 <asp:TextBox ID="txtRelationRemark" runat="server" />
办公电话 <asp:TextBox ID="txtRelationTelephone" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myRelationUCButtonList" runat="server" />
性别 <asp:RadioButtonList ID="rblRelationSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
