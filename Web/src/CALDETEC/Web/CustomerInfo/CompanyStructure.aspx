<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompanyStructure_aspx" Inherits="CALDETEC.Web.CustomerInfo.CompanyStructure" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRelation" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRelationID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sRelationName" /><asp:BoundColumn DataField="sRelationFirstTelephone" /><asp:BoundColumn DataField="sRelationHeadshipName" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlListEvents" runat="server" />
姓名 <asp:TextBox ID="txtRelationName" runat="server" />
性别 <asp:RadioButtonList ID="rblRelationSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
证件类别 <asp:DropDownList ID="ddlCertificationName" runat="server" />
证件号码 <asp:TextBox ID="txtCertificationNo" runat="server" />
移动电话 <asp:TextBox ID="txtRelationMobile" runat="server" />
第一联系电话 <asp:TextBox ID="txtRelationFirstTelephone" runat="server" />
传真 <asp:TextBox ID="txtRelationFax" runat="server" />
办公电话 <asp:TextBox ID="txtRelationTelephone" runat="server" />
<asp:Label ID="lblRelationLeaderID" runat="server" />
上级 <asp:DropDownList ID="ddlRelationLeaderID" DataTextField="sRelationName" DataValueField="nRelationID" runat="server" />
电子邮件 <asp:TextBox ID="txtRelationEmail" runat="server" />
备注 <asp:TextBox ID="txtRelationRemark" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlOprateEvents" runat="server" />
<div id="Div2" runat="server"></div>
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCustomerRelationID" style="display:none" runat="server" />
职务 <asp:TextBox ID="txtHeadShip" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
