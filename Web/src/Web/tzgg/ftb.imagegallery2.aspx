<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.tzgg.ftb_imagegallery2" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Button ID="UploadImage" runat="server" Text="上传" />
<asp:Button ID="DeleteImage" runat="server" Text="删除" />
<asp:Literal ID="ResultsMessage" runat="server" />
<input type="hidden" id="FileToDelete" runat="server" />
<input type="hidden" id="RootImagesFolder" runat="server" />
<input type="hidden" id="CurrentImagesFolder" runat="server" />
图片文件 <input type="file" id="UploadFile" runat="server" />
</form>
</body>
</html>
