<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image3" runat="server" />
<input type="image" id="Image1" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:RadioButton ID="UnadmittedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="AdmittedRadio" runat="server" AutoPostBack="true" />
<asp:Label ID="lblcolor" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
