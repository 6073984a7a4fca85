<%@ Page Language="C#" AutoEventWireup="false" ClassName="CertificateManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.CertificateManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHouseSelect.ascx" TagName="UCHouseSelect" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Financial/FinancialOperate/UCCertificate.ascx" TagName="UCCertificate" TagPrefix="uc2" %>
<%@ Register Src="~/CALDETEC/Web/Financial/FinancialOperate/UCNewCertificate.ascx" TagName="UCNewCertificate" TagPrefix="uc3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCHouseSelect ID="myUCHouseSelect" runat="server" />
<uc2:UCCertificate ID="UCCertificate1" runat="server" />
<uc2:UCCertificate ID="myUCCertificate" runat="server" />
<uc3:UCNewCertificate ID="UCNewCertificate1" runat="server" />
<uc3:UCNewCertificate ID="myUCNewCertificate" runat="server" />
<asp:Label ID="Label1" runat="server" />
证明类型 <asp:DropDownList ID="ddlCertificateType" DataValueField="nCertificateTypeID" DataTextField="sCertificateTypeName" runat="server" />
<asp:DataGrid ID="dgdCertificate" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCertificateID" /><asp:ButtonColumn CommandName="Select" DataTextField="sCertificateCode" /><asp:BoundColumn DataField="sProjectName" /><asp:BoundColumn DataField="sBankName" /><asp:BoundColumn DataField="dtCreateDate" /><asp:BoundColumn DataField="sCreator" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Panel ID="pnlCertificateList" runat="server" />
<asp:LinkButton ID="lbtClose" runat="server" Text="关闭" />
<asp:ImageButton ID="imgPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtNewCertificate" runat="server" AlternateText="新增" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
