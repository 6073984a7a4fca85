<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.UCTemplate" %>
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblsProjectName" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Label ID="lblTempleteName" runat="server" />
模板名称 <asp:TextBox ID="txtsTempleteName" runat="server" />
<asp:Label ID="lblTempleteCode" runat="server" />
模板编码 <asp:TextBox ID="txtsTempleteCode" runat="server" />
<asp:Label ID="lblTempleteType" runat="server" />
模板类型 <asp:DropDownList ID="ddlTempleteType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">一次性付款</asp:ListItem><asp:ListItem Value="2">商业按揭</asp:ListItem><asp:ListItem Value="3">公积金按揭</asp:ListItem><asp:ListItem Value="4">分期付款</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblEstablishTime" runat="server" />
成立时间 <asp:TextBox ID="txtdtEstablishTime" runat="server" />
<asp:RequiredFieldValidator ID="rfvsTempLateName" runat="server" ControlToValidate="txtsTempleteName" ErrorMessage="模板名称不能为空！" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:ValidationSummary ID="vds1" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
