<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.RegistrationImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BsFeeText" runat="server" />
<asp:TextBox ID="BsCountText" runat="server" />
<asp:TextBox ID="MsFeeText" runat="server" />
<asp:TextBox ID="MsCountText" runat="server" />
<asp:TextBox ID="TotalFeeText" runat="server" />
<asp:TextBox ID="KyFeeText" runat="server" />
<asp:TextBox ID="KyCountText" runat="server" />
<asp:TextBox ID="KyPayText" runat="server" />
<asp:TextBox ID="KyStudentText" runat="server" />
<asp:TextBox ID="TlCountText" runat="server" />
<asp:TextBox ID="BzTotalText" runat="server" />
<asp:TextBox ID="TlStudentText" runat="server" />
<asp:TextBox ID="BzText" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TlFeeText" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOption" runat="server" />
<asp:RadioButton ID="SecondOption" runat="server" />
<asp:CheckBox ID="ConfirmCheckBox" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="转入报名库" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:Label ID="ImportCountLabel" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导出" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="导入" />
<input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
