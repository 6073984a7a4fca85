<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Controls.head" %>
<div class="head">
  <a href="<%= ResolveUrl("~/Web/Index.aspx") %>">首页</a> |
  <a href="<%= ResolveUrl("~/Web/Products/ProductList.aspx") %>">商品</a> |
  <a href="<%= ResolveUrl("~/Web/TopNews/TopNews.aspx") %>">新闻</a> |
  <a href="<%= ResolveUrl("~/Web/Customer/Car.aspx") %>">购物车</a> |
  <a href="<%= ResolveUrl("~/Web/Customer/MyInformation.aspx") %>">我的信息</a> |
  <%= LoginState %>
</div>
