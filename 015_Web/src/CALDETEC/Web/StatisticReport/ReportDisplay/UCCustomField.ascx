<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField" %>
<%@ Register Src="~/CALDETEC/Web/StatisticReport/ReportDisplay/UCRPTFieldGroup.ascx" TagName="UCRPTFieldGroup" TagPrefix="uc1" %>
<asp:DataGrid ID="dgdSelected" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Field" /><asp:BoundColumn DataField="FieldName" /><asp:BoundColumn DataField="IsFilter" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkGroup" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="IsTotal" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkTotal" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="GroupName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="ibtnRight" runat="server" />
<asp:ImageButton ID="ibtnRightAll" runat="server" />
<asp:ImageButton ID="ibtnLeftAll" runat="server" />
<asp:ImageButton ID="ibtnLeft" runat="server" />
<asp:ListBox ID="lstSelect" runat="server" />
<asp:TextBox ID="txtUserID" runat="server" />
<asp:ImageButton ID="ibtUp" runat="server" />
<asp:ImageButton ID="ibtDown" runat="server" />
<asp:TextBox ID="txtTempSelect" runat="server" />
<asp:TextBox ID="txtTempPath" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtGroup" runat="server" />
<table id="tableCustome" runat="server"></table>
<asp:ImageButton ID="ibtSave" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
<asp:ImageButton ID="ibtReset" runat="server" />
<asp:Panel ID="pnlGroup" runat="server" />
<uc1:UCRPTFieldGroup ID="MyUCRPTFieldGroup" runat="server" />
