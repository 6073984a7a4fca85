<%@ Page Language="C#" AutoEventWireup="false" ClassName="RelieveAgreement_aspx" Inherits="Web.Sales.RelieveAgreement" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtTransactName" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtTransactData" runat="server" />
</form>
</body>
</html>
