<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Financial.FinancialOperate.UCNewCertificate" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHouseSelect.ascx" TagName="UCHouseSelect" TagPrefix="uc1" %>
<uc1:UCHouseSelect ID="myUCHouseSelect" runat="server" />
<asp:ImageButton ID="ibtNewCertificate" runat="server" AlternateText="生成证明" />
证明类型 <asp:DropDownList ID="ddlCertificateType" DataValueField="nCertificateTypeID" DataTextField="sCertificateTypeName" runat="server" />
<asp:DataGrid ID="dgdCertificate" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sContractNo" /><asp:BoundColumn DataField="sCustomerName" /></Columns></asp:DataGrid>
<asp:Label ID="lblCertificateType" runat="server" />
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="查询房屋" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="返回" />
<div id="Div1" runat="server"></div>
