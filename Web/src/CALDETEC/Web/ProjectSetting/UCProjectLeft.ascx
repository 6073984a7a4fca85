<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.UCProjectLeft" %>
<asp:HyperLink ID="hlDataModify" runat="server" />
<asp:HyperLink ID="hlHouseAutoCreate" runat="server" />
<asp:HyperLink ID="hlBuilding" runat="server" />
<asp:HyperLink ID="hlPeriNo" runat="server" />
<asp:HyperLink ID="hlRegion" runat="server" />
<asp:HyperLink ID="hlHouse" runat="server" />
<asp:HyperLink ID="hplParking" runat="server" />
<asp:HyperLink ID="hplAutoCreateParking" runat="server" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<asp:HyperLink ID="Hyperlink2" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:HyperLink ID="Hyperlink5" runat="server" />
<asp:HyperLink ID="Hyperlink4" runat="server" />
<asp:HyperLink ID="hlProject" runat="server" />
