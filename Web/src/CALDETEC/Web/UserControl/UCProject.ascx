<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UserControl.UCProject" %>
<asp:ImageButton ID="ibtnSelect" runat="server" AlternateText="选择项目" />
<asp:DataGrid ID="dgdProject" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Button ID="btnSure" runat="server" Text="确定" />
<asp:Button ID="btnCancel" runat="server" Text="取消" />
<asp:TextBox ID="txtValue" style="display:none" runat="server" />
项目 <asp:TextBox ID="txtText" runat="server" />
<div id="div1" runat="server"></div>
<asp:TextBox ID="txtProject" style="display:none" runat="server" />
