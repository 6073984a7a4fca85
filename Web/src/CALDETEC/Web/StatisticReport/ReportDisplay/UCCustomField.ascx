<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField" %>
<%@ Register Src="~/CALDETEC/Web/StatisticReport/ReportDisplay/UCRPTFieldGroup.ascx" TagName="UCRPTFieldGroup" TagPrefix="uc1" %>
<asp:DataGrid ID="dgdSelected" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Field" /><asp:BoundColumn DataField="FieldName" /><asp:BoundColumn DataField="IsFilter" /><asp:TemplateColumn><ItemTemplate>分组 <asp:CheckBox ID="chkGroup" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="IsTotal" /><asp:TemplateColumn><ItemTemplate>合计 <asp:CheckBox ID="chkTotal" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="GroupName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="ibtnRight" runat="server" AlternateText="添加" />
<asp:ImageButton ID="ibtnRightAll" runat="server" AlternateText="全部添加" />
<asp:ImageButton ID="ibtnLeftAll" runat="server" AlternateText="全部移除" />
<asp:ImageButton ID="ibtnLeft" runat="server" AlternateText="移除" />
未选字段 <asp:ListBox ID="lstSelect" runat="server" DataTextField="FieldName" DataValueField="Field" />
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtUp" runat="server" AlternateText="上移" />
<asp:ImageButton ID="ibtDown" runat="server" AlternateText="下移" />
<asp:TextBox ID="txtTempSelect" style="display:none" runat="server" />
<asp:TextBox ID="txtTempPath" style="display:none" runat="server" />
分组方式 <asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" DataTextField="FieldName" DataValueField="Field" />
<asp:ImageButton ID="ibtGroup" runat="server" AlternateText="分组" />
<table id="tableCustome" runat="server"></table>
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtReset" runat="server" AlternateText="恢复默认" />
<asp:Panel ID="pnlGroup" runat="server"><uc1:UCRPTFieldGroup ID="MyUCRPTFieldGroup" runat="server" /></asp:Panel>
