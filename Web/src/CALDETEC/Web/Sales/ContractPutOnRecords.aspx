<%@ Page Language="C#" AutoEventWireup="false" ClassName="ContractPutOnRecords_aspx" Inherits="Web.Sales.ContractPutOnRecords" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
预售登记份数 <asp:TextBox ID="txtPreSaleRegisteCount" runat="server" />
合同正本份数 <asp:TextBox ID="txtContractBookCount" runat="server" />
合同副本份数 <asp:TextBox ID="txtContractBookCopyCount" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
</form>
</body>
</html>
