<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Financial.FinancialSettingLeft" %>
<asp:HyperLink ID="hlBankNameSet" runat="server" />
<asp:HyperLink ID="hlBankAccountSet" runat="server" />
<asp:HyperLink ID="hlFinanceAccountSet" runat="server" />
<asp:HyperLink ID="hlFinanceAllot" runat="server" />
<asp:HyperLink ID="hlAccountSet" runat="server" />
<asp:HyperLink ID="hlAccountDetailSet" runat="server" />
<asp:HyperLink ID="hlSumProjectSet" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="hlCurrencySet" runat="server" />
<asp:HyperLink ID="Hyperlink2" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:HyperLink ID="Hyperlink4" runat="server" />
<asp:HyperLink ID="hlBalanceTypeSet" runat="server" />
