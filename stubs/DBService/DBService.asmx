<%@ WebService Language="C#" Class="RendaDex.Stubs.DBService.DBWebService" %>
