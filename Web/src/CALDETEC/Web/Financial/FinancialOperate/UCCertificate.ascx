<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Financial.FinancialOperate.UCCertificate" %>
<asp:Label ID="lblnCertificateID" runat="server" />
<asp:TextBox ID="txtnCertificateID" style="display:none" runat="server" />
<asp:Label ID="lblsCertificateCode" runat="server" />
证明编号 <asp:TextBox ID="txtsCertificateCode" runat="server" />
<asp:Label ID="lblnContractID" runat="server" />
<asp:TextBox ID="txtnContractID" style="display:none" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="lblsCurrencySystemCode" runat="server" />
币种 <asp:TextBox ID="txtsCurrencySystemCode" runat="server" />
<asp:Label ID="lblnDeveloperID" runat="server" />
<asp:TextBox ID="txtnDeveloperID" style="display:none" runat="server" />
<asp:Label ID="lblsDeveloperName" runat="server" />
开发商 <asp:TextBox ID="txtsDeveloperName" runat="server" />
<asp:Label ID="lblnBankID" runat="server" />
<asp:TextBox ID="txtnBankID" style="display:none" runat="server" />
<asp:Label ID="lblsCreator" runat="server" />
创建人 <asp:TextBox ID="txtsCreator" runat="server" />
<asp:Label ID="lblnBankName" runat="server" />
银行名称 <asp:TextBox ID="txtnBankName" runat="server" />
<asp:Label ID="lblnProjectName" runat="server" />
<asp:Label ID="lblnCertificateTypeName" runat="server" />
证明类型 <asp:TextBox ID="txtnCertificateTypeName" runat="server" />
<asp:Label ID="lblnUserName" runat="server" />
经办人 <asp:TextBox ID="txtnUserName" runat="server" />
项目名称 <asp:TextBox ID="txtnProjectName" runat="server" />
