<%@ Page Language="C#" AutoEventWireup="false" ClassName="PaymentTemplate_aspx" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.PaymentTemplate" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/PaymentTemplate/UCTemplate.ascx" TagName="UCTemplate" TagPrefix="uc2" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/PaymentTemplate/UCPaymentTemplateAnjie.ascx" TagName="UCPaymentTemplateAnjie" TagPrefix="uc3" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/PaymentTemplate/UCPaymentListTemplate.ascx" TagName="UCPaymentListTemplate" TagPrefix="uc4" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:UCTemplate ID="myUCTemplate" runat="server" />
<uc3:UCPaymentTemplateAnjie ID="myUCPaymentTemplateAnjie" runat="server" />
<uc4:UCPaymentListTemplate ID="myUCPaymentListTemplate" runat="server" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdPaymentTemplate" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nTemplateID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sTemplateName" /><asp:BoundColumn DataField="dtEstablishTime" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtMyUCPT" runat="server" AlternateText="付款模板" />
<asp:ImageButton ID="ibtMyUCPTA" runat="server" AlternateText="按揭" />
<asp:ImageButton ID="ibtMyUCPLT" runat="server" AlternateText="付款清单" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtTemplateType" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem><asp:ListItem Value="3">装修</asp:ListItem><asp:ListItem Value="4">优先权</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblProductType" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtCopy" runat="server" AlternateText="复制" />
</form>
</body>
</html>
